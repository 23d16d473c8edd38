-- Relation quantities, which the h_p_*Relation* procedures of the jobs keep in step: the lines of
-- bill p_HInterID in p_Lines point at the source lines they were drawn from (HSourceInterID /
-- HSourceEntryID); their HQty (and, with p_Money, their HMoney) is added to (p_Sign 1) or taken from
-- (p_Sign -1) the HRelationQty (HRelationMoney) of those lines in p_Source.
create function h_Relation_Post(p_Source varchar, p_Lines varchar, p_HInterID bigint, p_Sign integer, p_Money boolean)
returns void language plpgsql as $$
begin
    execute format('update %s o set HRelationQty = coalesce(o.HRelationQty, 0) + $2 * s.HQty%s
        from (select HSourceInterID, HSourceEntryID, sum(coalesce(HQty, 0)) HQty%s
              from %s where HInterID = $1 group by HSourceInterID, HSourceEntryID) s
        where o.HInterID = s.HSourceInterID and o.HEntryID = s.HSourceEntryID',
        p_Source,
        case when p_Money then ', HRelationMoney = coalesce(o.HRelationMoney, 0) + $2 * s.HMoney' else '' end,
        case when p_Money then ', sum(coalesce(HMoney, 0)) HMoney' else '' end,
        p_Lines)
    using p_HInterID, p_Sign;
end $$;
