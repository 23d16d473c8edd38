-- Warehouse (Kf): the handheld saves' line procedures and the source relations they post
-- (the stock bills handed on to K3 are in db/20_wh_handheld_k3.sql).

-- A handheld stock bill's lines from its scans, one procedure a save (h_p_Kf_ICStockBillSub_FromScans,
-- db/20_wh_kf.sql, loaded after this file, so plpgsql), with the bill's type.
create function h_p_Kf_POStockInBillSub_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language plpgsql as $$ begin perform h_p_Kf_ICStockBillSub_FromScans(p_HInterID, '1201'); end $$;
create function h_p_Kf_POStockInBillSub_Insert_POOrder(p_HInterID bigint, p_HBillNo varchar) returns void language plpgsql as $$ begin perform h_p_Kf_ICStockBillSub_FromScans(p_HInterID, '1201'); end $$;
create function h_p_Kf_ProductInBillSub_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language plpgsql as $$ begin perform h_p_Kf_ICStockBillSub_FromScans(p_HInterID, '1202'); end $$;
create function h_p_Kf_ProductInBillSub_Red_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language plpgsql as $$ begin perform h_p_Kf_ICStockBillSub_FromScans(p_HInterID, '1202'); end $$;
create function h_p_Kf_OtherInBillSub_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language plpgsql as $$ begin perform h_p_Kf_ICStockBillSub_FromScans(p_HInterID, '1203'); end $$;
create function h_p_Kf_MateOutBillSub_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language plpgsql as $$ begin perform h_p_Kf_ICStockBillSub_FromScans(p_HInterID, '1204'); end $$;
create function h_p_Kf_MateOutBillSub_Red_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language plpgsql as $$ begin perform h_p_Kf_ICStockBillSub_FromScans(p_HInterID, '1204'); end $$;
create function h_p_Kf_SellOutBillSub_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language plpgsql as $$ begin perform h_p_Kf_ICStockBillSub_FromScans(p_HInterID, '1205'); end $$;
create function h_p_Kf_OtherOutBillSub_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language plpgsql as $$ begin perform h_p_Kf_ICStockBillSub_FromScans(p_HInterID, '1206'); end $$;
create function h_p_Kf_MoveStockBillSub_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language plpgsql as $$ begin perform h_p_Kf_ICStockBillSub_FromScans(p_HInterID, '1207'); end $$;
create function h_p_Kf_MoveStockBillSub_Insert_SeOutStock(p_HInterID bigint, p_HBillNo varchar) returns void language plpgsql as $$ begin perform h_p_Kf_ICStockBillSub_FromScans(p_HInterID, '1207'); end $$;
create function h_p_Kf_EntrustInBillSub_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language plpgsql as $$ begin perform h_p_Kf_ICStockBillSub_FromScans(p_HInterID, '1210'); end $$;
create function h_p_Kf_EntrustInBillSub_Insert_WWOrder(p_HInterID bigint, p_HBillNo varchar) returns void language plpgsql as $$ begin perform h_p_Kf_ICStockBillSub_FromScans(p_HInterID, '1210'); end $$;
create function h_p_Kf_EntrustOutBillSub_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language plpgsql as $$ begin perform h_p_Kf_ICStockBillSub_FromScans(p_HInterID, '1211'); end $$;
create function h_p_Kf_EntrustOutBackBillSub_Insert_NoSource(p_HInterID bigint, p_HBillNo varchar) returns void language plpgsql as $$ begin perform h_p_Kf_ICStockBillSub_FromScans(p_HInterID, '1238'); end $$;
create function h_p_Kf_POStockInBackBillSub_Insert_NoSource(p_HInterID bigint, p_HBillNo varchar) returns void language plpgsql as $$ begin perform h_p_Kf_ICStockBillSub_FromScans(p_HInterID, '1239'); end $$;
create function h_p_Kf_MateOutBackBillSub_Insert_NoSource(p_HInterID bigint, p_HBillNo varchar) returns void language plpgsql as $$ begin perform h_p_Kf_ICStockBillSub_FromScans(p_HInterID, '1244'); end $$;
create function h_p_Kf_ProductInBackBillSub_Insert_NoSource(p_HInterID bigint, p_HBillNo varchar) returns void language plpgsql as $$ begin perform h_p_Kf_ICStockBillSub_FromScans(p_HInterID, '1245'); end $$;
create function h_p_Kf_EntrustInBackBillSub_Insert_NoSource(p_HInterID bigint, p_HBillNo varchar) returns void language plpgsql as $$ begin perform h_p_Kf_ICStockBillSub_FromScans(p_HInterID, '1246'); end $$;
create function h_p_Kf_SellOutBackBillSub_Insert_NoSource(p_HInterID bigint, p_HBillNo varchar) returns void language plpgsql as $$ begin perform h_p_Kf_ICStockBillSub_FromScans(p_HInterID, '1247'); end $$;
create function h_p_Kf_OtherInBackBillSub_Insert_NoSource(p_HInterID bigint, p_HBillNo varchar) returns void language plpgsql as $$ begin perform h_p_Kf_ICStockBillSub_FromScans(p_HInterID, '1248'); end $$;
create function h_p_Kf_OtherOutBackBillSub_Insert_NoSource(p_HInterID bigint, p_HBillNo varchar) returns void language plpgsql as $$ begin perform h_p_Kf_ICStockBillSub_FromScans(p_HInterID, '1249'); end $$;

-- Relation quantities posted by a stock bill's lines (Kf_ICStockBillSub, HSourceInterID/HSourceEntryID):
-- purchase order lines (a receipt scanned against the order),
create function h_p_Kf_UpDatePOOrderRelation_Add(p_HInterID bigint) returns void language sql as $$
    select h_Relation_Post('Cg_POOrderBillSub', 'Kf_ICStockBillSub', p_HInterID, 1, false);
$$;

-- outsourcing order lines (an outsourced receipt scanned against the order),
create function h_p_Kf_UpDateEntrustOrderRelation_Add(p_HInterID bigint) returns void language sql as $$
    select h_Relation_Post('WW_EntrustOrderBillSub', 'Kf_ICStockBillSub', p_HInterID, 1, false);
$$;

-- the work order (Sc_ICMOBillMain, one product an order: lines HSourceEntryID 0) a product receipt is
-- received against; a red receipt takes its quantity back from it,
create function h_p_Sc_UpDateICMORelation_Add(p_HInterID bigint) returns void language sql as $$
    update Sc_ICMOBillMain m set HRelationQty = coalesce(m.HRelationQty, 0) + k.HQty
    from (select HSourceInterID, sum(HQty) as HQty from Kf_ICStockBillSub
          where HInterID = p_HInterID group by HSourceInterID) k
    where m.HInterID = k.HSourceInterID;
$$;

create function h_p_Cg_UpDateProductInRelation_Red_Add(p_HInterID bigint) returns void language sql as $$
    update Sc_ICMOBillMain m set HRelationQty = coalesce(m.HRelationQty, 0) - k.HQty
    from (select HSourceInterID, sum(HQty) as HQty from Kf_ICStockBillSub
          where HInterID = p_HInterID group by HSourceInterID) k
    where m.HInterID = k.HSourceInterID;
$$;

-- feeding-list lines (Sc_PPBomBillSub) a material issue, an outsourced issue or a move to the
-- workshop is made against.
create function h_p_Sc_UpDatePPBomRelation_Add(p_HInterID bigint) returns void language sql as $$
    select h_Relation_Post('Sc_PPBomBillSub', 'Kf_ICStockBillSub', p_HInterID, 1, false);
$$;

create function h_p_Sc_UpDateMoveStockPPBomRelation_Add(p_HInterID bigint) returns void language sql as $$
    select h_p_Sc_UpDatePPBomRelation_Add(p_HInterID);
$$;
