using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// 按运距铜铝价区间维护运费比例: the regional freight ratios (XLXSBJDQYFB) of the copper/aluminium price
    /// ranges (XLXSBJYFJZQJ rows of mode '6'), keyed by the region. The list sets its own pivot query;
    /// the delete removes the region's ratios of those ranges.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDQYFB", Umid = 100860173, IsWorkFlow = false, IsAttach = false, UseWhr = false,
        DeleteSql = @"delete from XLXSBJDQYFB where XLXSBJDQYFB_XZQHID=:XLXSBJDQYFB_XZQHID
 and XLXSBJDQYFB_YFJZQH in (select XLXSBJYFJZQJ_YFJZQH from XLXSBJYFJZQJ where XLXSBJYFJZQJ_YFJSGS = '6')")]
    public class BJYF_TLJQJ : EntityManager
    {
    }

    /// <summary>
    /// One region's ratio per price range: every range of mode '6', with the region's ratio or 0.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDQYFB", Umid = 100860173, IsWorkFlow = false, IsAttach = false, UseWhr = false,
        QuerySelSql = @"select XLXSBJYFJZQJ_YFJZQH,XLXSBJYFJZQJ_YFJZQJMC,isnull(XLXSBJDQYFB_YSFL,0) as YSFL
 from XLXSBJYFJZQJ
 left join (select XLXSBJDQYFB_YFJZQH,XLXSBJDQYFB_YSFL from XLXSBJDQYFB where XLXSBJDQYFB_XZQHID=:pXZQHID and XLXSBJDQYFB_YFJZQH<>' ') a
        on a.XLXSBJDQYFB_YFJZQH=XLXSBJYFJZQJ_YFJZQH
 where XLXSBJYFJZQJ_YFJSGS = '6'
 order by XLXSBJYFJZQJ_YFJZQH")]
    public class BJYF_TLJQJ_Grid : EntityManager
    {
        private string _sXZQHID = "";
        /// <summary>行政区划: the region whose ratios the grid shows.</summary>
        public string sXZQHID
        {
            get { return _sXZQHID; }
            set
            {
                _sXZQHID = value;
                Param.Add("pXZQHID", value);
            }
        }
    }

    /// <summary>
    /// Criteria of the freight ratio list: province and city.
    /// </summary>
    public class BJYF_TLJQJ_M : TBaseNamedQuery
    {
        public BJYF_TLJQJ_M()
        {
            AddFieldDefs("SF", "省份");
            AddFieldDefs("CS", "城市");
        }
    }
}
