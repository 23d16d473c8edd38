-- Procedures of the linked-system interface that run on the main database.

-- h_p_Web_BarCodeBill: makes the barcodes of a source line (ClsWeb_BarCodeBill.SaveBarCode): the
-- quantity split into packs of HMinQty (the last one takes the rest), one Gy_BarCodeBill row a pack.
create function h_p_Web_BarCodeBill(p_MaterID bigint, p_UnitID bigint, p_Qty numeric, p_MinQty numeric,
    p_SourceInterID bigint, p_SourceEntryID bigint, p_SourceBillNo varchar, p_SourceBillType varchar) returns void
language plpgsql as $$
declare
    n integer := 0;
    rest numeric := p_Qty;
begin
    while rest > 0 loop
        n := n + 1;
        insert into Gy_BarCodeBill (HBarCode, HMaterID, HUnitID, HQty, HinitQty, HSourceInterID, HSourceEntryID,
            HSourceBillNo, HSourceBillType)
        values (p_SourceBillNo || '-' || p_SourceEntryID || '-' || n, p_MaterID, p_UnitID,
            least(rest, coalesce(nullif(p_MinQty, 0), rest)), least(rest, coalesce(nullif(p_MinQty, 0), rest)),
            p_SourceInterID, p_SourceEntryID, p_SourceBillNo, p_SourceBillType);
        rest := rest - least(rest, coalesce(nullif(p_MinQty, 0), rest));
    end loop;
end $$;
