			/*
			 * Fetches one Gy_Appeal row into the public omodel by id or by number, and sets the
			 * list query, report title and table key in its constructor. Both lookups query
			 * through oCn and return false when nothing matches. Otherwise GetInfo builds a new
			 * model from the first row with the ClsPub helpers.
			 */
			using Pub_Class;
			using DBUtility;
			using System;
			using System.Data;
			using SQLHelper;

			namespace DAL
			{
			public class ClsGy_Appeal_View:DBUtility.ClsGy_Base_View
			{
			private SQLHelper.ClsCN  oCn=new SQLHelper.ClsCN();

			public  Model.ClsGy_Appeal_Model omodel=new Model.ClsGy_Appeal_Model();
			public ClsGy_Appeal_View()
			{
			MvarReportTitle="投诉项目设置";
			MvarItemKey="Gy_Appeal";
			SQLName="Select HItemID,HNumber 投诉项目代码,HName 投诉项目"+		
			" from Gy_Appeal where HStopflag=0 Order by HItemID ";
			}
			private static string SqlText(string sValue)
			{
			return sValue==null ? "" : sValue.Replace("'","''");
			}
			/// <summary>
			/// Calls only GC.SuppressFinalize on this object; nothing else is released.
			/// </summary>
			public void Dispose()
			{
			System.GC.SuppressFinalize(this);
			}
			public override bool GetInfoByID(long sItemID)
			{
			try
			{ 
			System.Data.DataSet DS=new System.Data.DataSet();
			DS=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HItemID='"+sItemID.ToString()+"'" ,MvarItemKey,ref  ClsPub.sExeReturnInfo);
			if (DS.Tables[0].Rows.Count==0)
			{
			return false;
			}
			else
			{
								return GetInfo(DS);
								}
								}
								catch(Exception ex)
								{throw ex;}
								}
								/// <summary>
								/// Rows with any HStopflag value can match. When more than one row
								/// has the number, the first one returned is loaded.
								/// </summary>
								public override bool GetInfoByNumber(string sNumber)
								{
								try
								{ 
								System.Data.DataSet DS=new System.Data.DataSet();
								DS=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HNumber='"+SqlText(sNumber)+"'" ,MvarItemKey,ref  ClsPub.sExeReturnInfo);
								if (DS.Tables[0].Rows.Count==0)
								{
								return false;
								}
								else
								{
								return GetInfo(DS);
								}
								}
								catch(Exception ex)
								{throw ex;}
								}
								/// <summary>
								/// A new model is created on each call, so values from an earlier
								/// lookup do not carry over. Row 0 of table 0 is copied and true
								/// returned, or the exception is rethrown.
								/// </summary>
								public override bool GetInfo(System.Data.DataSet Ds)
								{
								try
								{
								omodel = new Model.ClsGy_Appeal_Model();
								omodel.HItemID	= Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]); 
											omodel.HNumber=Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
											omodel.HName = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
											omodel.HShortNumber = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]); 
											omodel.HParentID	= Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
											omodel.HLevel =Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
											omodel.HEndFlag=Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
											omodel.HStopflag=Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
											omodel.HRemark = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
											omodel.HHelpCode = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
							return true;
							}
							catch(Exception ex)
							{throw ex;}
							}
							}
							}
