-- Procedures of the base-data records (job 2, ClsGy_*_Ctl and kin).

-- h_p_Gy_UpdateNumber(table, new code + '.', old code + '.'): after a record's code changed
-- (ModifyByID), the codes of its children in the same table (which start with the parent's code
-- + '.') get the new code in place of the old one: with '01.' -> '02.', '01.003' becomes '02.003'.
CREATE OR REPLACE FUNCTION h_p_Gy_UpdateNumber(HTableName varchar, HNewNumber varchar, HOldNumber varchar)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    IF coalesce(HOldNumber, '') IN ('', '.') OR HNewNumber = HOldNumber THEN
        RETURN;
    END IF;
    EXECUTE format('update %s set HNumber = $1 || substr(HNumber, length($2) + 1) where left(HNumber, length($2)) = $2',
                   HTableName)
    USING HNewNumber, HOldNumber;
END $$;
