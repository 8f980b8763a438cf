/*
 * Holds a large flat set of string settings, each exposed as a read/write property over a private
 * field that starts as an empty string. A few helper methods read those same fields directly: some
 * return a raw value, some compare a value with an exact flag letter, one wraps a comma list in
 * commas, and GetJLDWS merges two delimited unit lists into one comma-led string. The only shared
 * state is the fields, so the helpers see whatever the setters last stored. No call order is
 * enforced, and a helper read before any setter runs works on the empty defaults.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace BraraRia.Entities
{
    /// <summary>
    /// A plain settings holder with no constructor logic, no events and no validation. Every value
    /// is a string, including ones the helper methods treat as flags ("Y", "Z") or as delimited
    /// lists, so callers must convert and parse values themselves.
    /// </summary>
    public class XLXSBJPZXX
    {
        /// <summary>
        /// Every property in this class has the same pass-through shape: the getter returns its
        /// backing field and the setter stores the value as given. Setters do not trim, change case
        /// or check for null. A property reads as "" only until something assigns it, and after a
        /// null is assigned its getter returns null.
        /// </summary>
        public string XLXSBJPZ_MDID
        {
            get { return _XLXSBJPZ_MDID; }
            set { _XLXSBJPZ_MDID = value; }
        }
        public string XLXSBJPZ_BJFLIDS
        {
            get { return _XLXSBJPZ_BJFLIDS; }
            set { _XLXSBJPZ_BJFLIDS = value; }
        }
        public string XLXSBJPZ_KHJSLY
        {
            get { return _XLXSBJPZ_KHJSLY; }
            set { _XLXSBJPZ_KHJSLY = value; }
        }
        public string XLXSBJPZ_WHR
        {
            get { return _XLXSBJPZ_WHR; }
            set { _XLXSBJPZ_WHR = value; }
        }
        public string XLXSBJPZ_WHRID
        {
            get { return _XLXSBJPZ_WHRID; }
            set { _XLXSBJPZ_WHRID = value; }
        }
        public string XLXSBJPZ_WHSJ
        {
            get { return _XLXSBJPZ_WHSJ; }
            set { _XLXSBJPZ_WHSJ = value; }
        }
        public string XLXSBJPZ_XMJSLY
        {
            get { return _XLXSBJPZ_XMJSLY; }
            set { _XLXSBJPZ_XMJSLY= value; }
        }
        public string XLXSBJPZ_KHBT
        {
            get { return _XLXSBJPZ_KHBT; }
            set { _XLXSBJPZ_KHBT = value; }
        }
        public string XLXSBJPZ_WBBJDJXYS
        {
            get { return _XLXSBJPZ_WBBJDJXYS; }
            set { _XLXSBJPZ_WBBJDJXYS = value; }
        }
        public string XLXSBJPZ_QYBJDXTH
        {
            get { return _XLXSBJPZ_QYBJDXTH; }
            set { _XLXSBJPZ_QYBJDXTH = value; }
        }
        public string XLXSBJPZ_WBBJDDRYZ
        {
            get { return _XLXSBJPZ_WBBJDDRYZ; }
            set { _XLXSBJPZ_WBBJDDRYZ = value; }
        }
        public string XLXSBJPZ_XMBT
        {
            get { return _XLXSBJPZ_XMBT; }
            set { _XLXSBJPZ_XMBT = value; }
        }
        public string XLXSBJPZ_CLYLZJFS
        {
            get { return _XLXSBJPZ_CLYLZJFS; }
            set { _XLXSBJPZ_CLYLZJFS = value; }
        }
        public string XLXSBJPZ_ALMXZBJCL
        {
            get { return _XLXSBJPZ_ALMXZBJCL; }
            set { _XLXSBJPZ_ALMXZBJCL = value; }
        }
        public string XLXSBJPZ_ZDBMIDS
        {
            get { return _XLXSBJPZ_ZDBMIDS; }
            set { _XLXSBJPZ_ZDBMIDS = value; }
        }
        public string XLXSBJPZ_XZKHYQ
        {
            get { return _XLXSBJPZ_XZKHYQ; }
            set { _XLXSBJPZ_XZKHYQ = value; }
        }
        public string XLXSBJPZ_XZXMYQ
        {
            get { return _XLXSBJPZ_XZXMYQ; }
            set { _XLXSBJPZ_XZXMYQ = value; }
        }
        /// <summary>
        /// The stored value is also returned by GetBMYSLIST, which reads the backing field
        /// directly, so the property getter and that method always agree.
        /// </summary>
        public string XLXSBJPZ_BMYSLIST
        {
            get { return _XLXSBJPZ_BMYSLIST; }
            set { _XLXSBJPZ_BMYSLIST = value; }
        }
        public string XLXSBJPZ_SQXMBAGL
        {
            get { return _XLXSBJPZ_SQXMBAGL; }
            set { _XLXSBJPZ_SQXMBAGL = value; }
        }
        public string XLXSBJPZ_KHTXYXZ
        {
            get { return _XLXSBJPZ_KHTXYXZ; }
            set { _XLXSBJPZ_KHTXYXZ = value; }
        }
        public string XLXSBJPZ_KHMCCF
        {
            get { return _XLXSBJPZ_KHMCCF; }
            set { _XLXSBJPZ_KHMCCF = value; }
        }
        public string XLXSBJPZ_KHLXRCF
        {
            get { return _XLXSBJPZ_KHLXRCF; }
            set { _XLXSBJPZ_KHLXRCF = value; }
        }
        public string XLXSBJPZ_LXDHCF
        {
            get { return _XLXSBJPZ_LXDHCF; }
            set { _XLXSBJPZ_LXDHCF = value; }
        }
        public string XLXSBJPZ_XMMCCF
        {
            get { return _XLXSBJPZ_XMMCCF; }
            set { _XLXSBJPZ_XMMCCF = value; }
        }
        public string XLXSBJPZ_XMMCCZCF
        {
            get { return _XLXSBJPZ_XMMCCZCF; }
            set { _XLXSBJPZ_XMMCCZCF = value; }
        }
        public string XLXSBJPZ_XMMCCZCFGS
        {
            get { return _XLXSBJPZ_XMMCCZCFGS; }
            set { _XLXSBJPZ_XMMCCZCFGS = value; }
        }
        public string XLXSBJPZ_XMMCTSCZ
        {
            get { return _XLXSBJPZ_XMMCTSCZ; }
            set { _XLXSBJPZ_XMMCTSCZ = value; }
        }
        public string XLXSBJPZ_CPCF
        {
            get { return _XLXSBJPZ_CPCF; }
            set { _XLXSBJPZ_CPCF = value; }
        }
        public string XLXSBJPZ_CPCFBL
        {
            get { return _XLXSBJPZ_CPCFBL; }
            set { _XLXSBJPZ_CPCFBL = value; }
        }
        public string XLXSBJPZ_CPCFGS
        {
            get { return _XLXSBJPZ_CPCFGS; }
            set { _XLXSBJPZ_CPCFGS = value; }
        }
        public string XLXSBJPZ_CPFDCF
        {
            get { return _XLXSBJPZ_CPFDCF; }
            set { _XLXSBJPZ_CPFDCF = value; }
        }
        public string XLXSBJPZ_MXTMCBL
        {
            get { return _XLXSBJPZ_MXTMCBL; }
            set { _XLXSBJPZ_MXTMCBL = value; }
        }
        public string XLXSBJPZ_MXFDS
        {
            get { return _XLXSBJPZ_MXFDS; }
            set { _XLXSBJPZ_MXFDS = value; }
        }
        public string XLXSBJPZ_XYFDSCFBL
        {
            get { return _XLXSBJPZ_XYFDSCFBL; }
            set { _XLXSBJPZ_XYFDSCFBL = value; }
        }
        public string XLXSBJPZ_DYFDSCFBL
        {
            get { return _XLXSBJPZ_DYFDSCFBL; }
            set { _XLXSBJPZ_DYFDSCFBL = value; }
        }
        public string XLXSBJPZ_CPSLCF
        {
            get { return _XLXSBJPZ_CPSLCF; }
            set { _XLXSBJPZ_CPSLCF = value; }
        }
        public string XLXSBJPZ_CPSLCFGS
        {
            get { return _XLXSBJPZ_CPSLCFGS; }
            set { _XLXSBJPZ_CPSLCFGS = value; }
        }
        public string XLXSBJPZ_CPSLCFBL
        {
            get { return _XLXSBJPZ_CPSLCFBL; }
            set { _XLXSBJPZ_CPSLCFBL = value; }
        }
        public string XLXSBJPZ_XHGGCF
        {
            get { return _XLXSBJPZ_XHGGCF; }
            set { _XLXSBJPZ_XHGGCF = value; }
        }
        public string XLXSBJPZ_XHGGCFBL
        {
            get { return _XLXSBJPZ_XHGGCFBL; }
            set { _XLXSBJPZ_XHGGCFBL = value; }
        }
        public string XLXSBJPZ_BAXMKHMCCF
        {
            get { return _XLXSBJPZ_BAXMKHMCCF; }
            set { _XLXSBJPZ_BAXMKHMCCF = value; }
        }
        public string XLXSBJPZ_BAXMMCCF
        {
            get { return _XLXSBJPZ_BAXMMCCF; }
            set { _XLXSBJPZ_BAXMMCCF = value; }
        }
        public string XLXSBJPZ_BAXMMCTXYCF
        {
            get { return _XLXSBJPZ_BAXMMCTXYCF; }
            set { _XLXSBJPZ_BAXMMCTXYCF = value; }
        }
        /// <summary>
        /// Like its neighbours, this is a raw string with no parsing here. Any structure it carries
        /// is defined by the code that fills and reads it.
        /// </summary>
        public string XLXSBJPZ_WBPPZXSX
        {
            get { return _XLXSBJPZ_WBPPZXSX; }
            set { _XLXSBJPZ_WBPPZXSX = value; }
        }
        public string XLXSBJPZ_TBJCLID
        {
            get { return _XLXSBJPZ_TBJCLID; }
            set { _XLXSBJPZ_TBJCLID = value; }
        }
        public string XLXSBJPZ_LBJCLID
        {
            get { return _XLXSBJPZ_LBJCLID; }
            set { _XLXSBJPZ_LBJCLID = value; }
        }
        public string XLXSBJPZ_LHJBJCLID
        {
            get { return _XLXSBJPZ_LHJBJCLID; }
            set { _XLXSBJPZ_LHJBJCLID = value; }
        }
        public string XLXSBJPZ_SJJLYBJCP
        {
            get { return _XLXSBJPZ_SJJLYBJCP; }
            set { _XLXSBJPZ_SJJLYBJCP = value; }
        }
        public string XLXSBJPZ_MRGXLR
        {
            get { return _XLXSBJPZ_MRGXLR; }
            set { _XLXSBJPZ_MRGXLR = value; }
        }
        public string XLXSBJPZ_XHJQSX
        {
            get { return _XLXSBJPZ_XHJQSX; }
            set { _XLXSBJPZ_XHJQSX = value; }
        }
        public string XLXSBJPZ_GGJQSX
        {
            get { return _XLXSBJPZ_GGJQSX; }
            set { _XLXSBJPZ_GGJQSX = value; }
        }
        /// <summary>
        /// GetJLDWS does not read this value. QYFCDJLDW reads it and returns true only when it is
        /// exactly "Y".
        /// </summary>
        public string XLXSBJPZ_YXFCDJLDW
        {
            get { return _XLXSBJPZ_YXFCDJLDW; }
            set { _XLXSBJPZ_YXFCDJLDW = value; }
        }
        /// <summary>
        /// GetJLDWS splits this value on commas, drops empty pieces, and leaves out any piece equal
        /// to "自定义". A value of "PCS,BOX" contributes ",PCS,BOX" to that method's result.
        /// </summary>
        public string XLXSBJPZ_JLDWS
        {
            get { return _XLXSBJPZ_JLDWS; }
            set { _XLXSBJPZ_JLDWS = value; }
        }
        /// <summary>
        /// GetJLDWS splits this value on semicolons, not commas, after it has processed
        /// XLXSBJPZ_JLDWS. A piece here that contains a comma is appended whole, so it becomes two
        /// items in the comma-joined result.
        /// </summary>
        public string XLXSBJPZ_ZDYJLDWS
        {
            get { return _XLXSBJPZ_ZDYJLDWS; }
            set { _XLXSBJPZ_ZDYJLDWS = value; }
        }
        /// <summary>
        /// ExistXSCPML treats this as on for exactly "Y" or "Z". Any other value, including
        /// lowercase "y", "" or null, counts as off.
        /// </summary>
        public string XLXSBJPZ_XSCPML
        {
            get { return _XLXSBJPZ_XSCPML; }
            set { _XLXSBJPZ_XSCPML = value; }
        }
        /// <summary>
        /// ExistGYKH treats this as on only for exactly "Y". The comparison is case-sensitive, so
        /// "y" counts as off.
        /// </summary>
        public string XLXSBJPZ_XSGYKH
        {
            get { return _XLXSBJPZ_XSGYKH; }
            set { _XLXSBJPZ_XSGYKH = value; }
        }
        public string XLXSBJPZ_CPMLIDS
        {
            get { return _XLXSBJPZ_CPMLIDS; }
            set { _XLXSBJPZ_CPMLIDS = value; }
        }
        public string XLXSBJPZ_TDTGSCLID
        {
            get { return _XLXSBJPZ_TDTGSCLID; }
            set { _XLXSBJPZ_TDTGSCLID = value; }
        }
        public string XLXSBJPZ_LDTGSCLID
        {
            get { return _XLXSBJPZ_LDTGSCLID; }
            set { _XLXSBJPZ_LDTGSCLID = value; }
        }
        public string XLXSBJPZ_ZBLRGS
        {
            get { return _XLXSBJPZ_ZBLRGS; }
            set { _XLXSBJPZ_ZBLRGS = value; }
        }
        /// <summary>
        /// GetAttDocFilter returns this value unchanged, so it can be read through either that
        /// method or this property.
        /// </summary>
        public string XLXSBJPZ_FJSCGS
        {
            get { return _XLXSBJPZ_FJSCGS; }
            set { _XLXSBJPZ_FJSCGS = value; }
        }
        public string XLXSBJPZ_APPCJSXFS
        {
            get { return _XLXSBJPZ_APPCJSXFS; }
            set { _XLXSBJPZ_APPCJSXFS = value; }
        }
        /// <summary>
        /// GetBJSFTJFS returns this value unchanged.
        /// </summary>
        public string XLXSBJPZ_BJSFTJFS
        {
            get { return _XLXSBJPZ_BJSFTJFS; }
            set { _XLXSBJPZ_BJSFTJFS = value; }
        }
        /// <summary>
        /// GetBJXFTJFS returns this value unchanged.
        /// </summary>
        public string XLXSBJPZ_BJXFTJFS
        {
            get { return _XLXSBJPZ_BJXFTJFS; }
            set { _XLXSBJPZ_BJXFTJFS = value; }
        }
        public string XLXSBJPZ_ZDRGHS
        {
            get { return _XLXSBJPZ_ZDRGHS; }
            set { _XLXSBJPZ_ZDRGHS = value; }
        }
        /// <summary>
        /// GetDefaultXLBZID returns this value unchanged, and an unset instance yields "".
        /// </summary>
        public string XLXSBJPZ_MRXLBZID
        {
            get { return _XLXSBJPZ_MRXLBZID; }
            set { _XLXSBJPZ_MRXLBZID = value; }
        }
        public string XLXSBJPZ_XZMXKXX
        {
            get { return _XLXSBJPZ_XZMXKXX; }
            set { _XLXSBJPZ_XZMXKXX = value; }
        }
        public string XLXSBJPZ_YJTZRYLIST
        {
            get { return _XLXSBJPZ_YJTZRYLIST; }
            set { _XLXSBJPZ_YJTZRYLIST = value; }
        }
        /// <summary>
        /// GetPLTJKXX returns this value with a comma added on each side. Store it without those
        /// outer commas, or the result will contain doubled commas.
        /// </summary>
        public string XLXSBJPZ_PLTJKXX
        {
            get { return _XLXSBJPZ_PLTJKXX; }
            set { _XLXSBJPZ_PLTJKXX = value; }
        }
        public string XLXSBJPZ_TJBXYGHJGML
        {
            get { return _XLXSBJPZ_TJBXYGHJGML; }
            set { _XLXSBJPZ_TJBXYGHJGML = value; }
        }
        public string XLXSBJPZ_ZDZD
        {
            get { return _XLXSBJPZ_ZDZD; }
            set { _XLXSBJPZ_ZDZD = value; }
        }
        public string XLXSBJPZ_YCJGXGLM
        {
            get { return _XLXSBJPZ_YCJGXGLM; }
            set { _XLXSBJPZ_YCJGXGLM = value; }
        }
        public string XLXSBJPZ_QYBJCPFZJS
        {
            get { return _XLXSBJPZ_QYBJCPFZJS; }
            set { _XLXSBJPZ_QYBJCPFZJS = value; }
        }
        public string XLXSBJPZ_XMKHMCXZ
        {
            get { return _XLXSBJPZ_XMKHMCXZ; }
            set { _XLXSBJPZ_XMKHMCXZ = value; }
        }
        public string XLXSBJPZ_KHMCXMMCCF
        {
            get { return _XLXSBJPZ_KHMCXMMCCF; }
            set { _XLXSBJPZ_KHMCXMMCCF = value; }
        }
        public string XLXSBJPZ_BJY
        {
            get { return _XLXSBJPZ_BJY; }
            set { _XLXSBJPZ_BJY = value; }
        }
        public string XLXSBJPZ_JGBID
        {
            get { return _XLXSBJPZ_JGBID; }
            set { _XLXSBJPZ_JGBID = value; }
        }
        public string XLXSBJPZ_BBYSXH
        {
            get { return _XLXSBJPZ_BBYSXH; }
            set { _XLXSBJPZ_BBYSXH = value; }
        }
        public string XLXSBJPZ_MRJSFS
        {
            get { return _XLXSBJPZ_MRJSFS; }
            set { _XLXSBJPZ_MRJSFS = value; }
        }
        /// <summary>
        /// NeedJGBJJFP reports true only when this value is exactly "Y".
        /// </summary>
        public string XLXSBJPZ_JGBJJFP
        {
            get { return _XLXSBJPZ_JGBJJFP; }
            set { _XLXSBJPZ_JGBJJFP = value; }
        }
        public string XLXSBJPZ_JLTZHCP
        {
            get { return _XLXSBJPZ_JLTZHCP; }
            set { _XLXSBJPZ_JLTZHCP = value; }
        }
        public string XLXSBJPZ_XJYROLEID
        {
            get { return _XLXSBJPZ_XJYROLEID; }
            set { _XLXSBJPZ_XJYROLEID = value; }
        }
        public string XLXSBJPZ_SJYROLEID
        {
            get { return _XLXSBJPZ_SJYROLEID; }
            set { _XLXSBJPZ_SJYROLEID = value; }
        }
        public string XLXSBJPZ_HJYROLEID
        {
            get { return _XLXSBJPZ_HJYROLEID; }
            set { _XLXSBJPZ_HJYROLEID = value; }
        }
        public string XLXSBJPZ_WXHYJGBID
        {
            get { return _XLXSBJPZ_WXHYJGBID; }
            set { _XLXSBJPZ_WXHYJGBID = value; }
        }
        public string XLXSBJPZ_TZBLYZID
        {
            get { return _XLXSBJPZ_TZBLYZID; }
            set { _XLXSBJPZ_TZBLYZID = value; }
        }
        public string XLXSBJPZ_KSDYZID
        {
            get { return _XLXSBJPZ_KSDYZID; }
            set { _XLXSBJPZ_KSDYZID = value; }
        }
        public string XLXSBJPZ_TZBLYZZLX
        {
            get { return _XLXSBJPZ_TZBLYZZLX; }
            set { _XLXSBJPZ_TZBLYZZLX = value; }
        }
        public string XLXSBJPZ_KSDYZZLX
        {
            get { return _XLXSBJPZ_KSDYZZLX; }
            set { _XLXSBJPZ_KSDYZZLX = value; }
        }
        public string XLXSBJPZ_TBFKZ3BB
        {
            get { return _XLXSBJPZ_TBFKZ3BB; }
            set { _XLXSBJPZ_TBFKZ3BB = value; }
        }
        public string XLXSBJPZ_FKSZDSCGCXM
        {
            get { return _XLXSBJPZ_FKSZDSCGCXM; }
            set { _XLXSBJPZ_FKSZDSCGCXM = value; }
        }
        public string XLXSBJPZ_MRDYDJ
        {
            get { return _XLXSBJPZ_MRDYDJ; }
            set { _XLXSBJPZ_MRDYDJ = value; }
        }
        public string XLXSBJPZ_JGBMRBSX
        {
            get { return _XLXSBJPZ_JGBMRBSX; }
            set { _XLXSBJPZ_JGBMRBSX = value; }
        }
        public string XLXSBJPZ_KSDREJCD
        {
            get { return _XLXSBJPZ_KSDREJCD; }
            set { _XLXSBJPZ_KSDREJCD = value; }
        }
        public string XLXSBJPZ_FZCHYZZ
        {
            get { return _XLXSBJPZ_FZCHYZZ; }
            set { _XLXSBJPZ_FZCHYZZ = value; }
        }
        public string XLXSBJPZ_BJDWQFZ
        {
            get { return _XLXSBJPZ_BJDWQFZ; }
            set { _XLXSBJPZ_BJDWQFZ = value; }
        }
        public string XLXSBJPZ_THSFTGKBXH
        {
            get { return _XLXSBJPZ_THSFTGKBXH; }
            set { _XLXSBJPZ_THSFTGKBXH = value; }
        }
        public string XLXSBJPZ_YSCPCLCBGS1
        {
            get { return _XLXSBJPZ_YSCPCLCBGS1; }
            set { _XLXSBJPZ_YSCPCLCBGS1 = value; }
        }
        public string XLXSBJPZ_CPCFXLBZ
        {
            get { return _XLXSBJPZ_CPCFXLBZ; }
            set { _XLXSBJPZ_CPCFXLBZ = value; }
        }
        public string XLXSBJPZ_WLQSTZBMIDS
        {
            get { return _XLXSBJPZ_WLQSTZBMIDS; }
            set { _XLXSBJPZ_WLQSTZBMIDS = value; }
        }
        public string XLXSBJPZ_WLQSTZRGHS
        {
            get { return _XLXSBJPZ_WLQSTZRGHS; }
            set { _XLXSBJPZ_WLQSTZRGHS = value; }
        }
        public string XLXSBJPZ_JGPSTZBMIDS
        {
            get { return _XLXSBJPZ_JGPSTZBMIDS; }
            set { _XLXSBJPZ_JGPSTZBMIDS = value; }
        }
        public string XLXSBJPZ_JGPSTZRGHS
        {
            get { return _XLXSBJPZ_JGPSTZRGHS; }
            set { _XLXSBJPZ_JGPSTZRGHS = value; }
        }
        public string XLXSBJPZ_JGFKZD
        {
            get { return _XLXSBJPZ_JGFKZD; }
            set { _XLXSBJPZ_JGFKZD = value; }
        }
        public string XLXSBJPZ_KHJFKZD
        {
            get { return _XLXSBJPZ_KHJFKZD; }
            set { _XLXSBJPZ_KHJFKZD = value; }
        }
        public string XLXSBJPZ_JGBJGFKZD
        {
            get { return _XLXSBJPZ_JGBJGFKZD; }
            set { _XLXSBJPZ_JGBJGFKZD = value; }
        }
        public string XLXSBJPZ_BQKTZZDXJ
        {
            get { return _XLXSBJPZ_BQKTZZDXJ; }
            set { _XLXSBJPZ_BQKTZZDXJ = value; }
        }
        public string XLXSBJPZ_BQKTZBJ
        {
            get { return _XLXSBJPZ_BQKTZBJ; }
            set { _XLXSBJPZ_BQKTZBJ = value; }
        }
        public string XLXSBJPZ_YXTZCZBFZR
        {
            get { return _XLXSBJPZ_YXTZCZBFZR; }
            set { _XLXSBJPZ_YXTZCZBFZR = value; }
        }
        public string XLXSBJPZ_MRZDR
        {
            get { return _XLXSBJPZ_MRZDR; }
            set { _XLXSBJPZ_MRZDR = value; }
        }
        public string XLXSBJPZ_ZDZDLX
        {
            get { return _XLXSBJPZ_ZDZDLX; }
            set { _XLXSBJPZ_ZDZDLX = value; }
        }
        public string XLXSBJPZ_ZDZDYF
        {
            get { return _XLXSBJPZ_ZDZDYF; }
            set { _XLXSBJPZ_ZDZDYF = value; }
        }
        public string XLXSBJPZ_ZDQRWPID
        {
            get { return _XLXSBJPZ_ZDQRWPID; }
            set { _XLXSBJPZ_ZDQRWPID = value; }
        }
        public string XLXSBJPZ_JLXJXXHZFS
        {
            get { return _XLXSBJPZ_JLXJXXHZFS; }
            set { _XLXSBJPZ_JLXJXXHZFS = value; }
        }
        public string XLXSBJPZ_YLZDMXTZ
        {
            get { return _XLXSBJPZ_YLZDMXTZ; }
            // Same pass-through setter as the others. The missing space before "=" has no effect.
            set { _XLXSBJPZ_YLZDMXTZ= value; }
        }
        public string XLXSBJPZ_BJSLMRYZ
        {
            get { return _XLXSBJPZ_BJSLMRYZ; }
            set { _XLXSBJPZ_BJSLMRYZ = value; }
        }
        public string XLXSBJPZ_PFBJRBJ
        {
            get { return _XLXSBJPZ_PFBJRBJ; }
            set { _XLXSBJPZ_PFBJRBJ = value; }
        }
        public string XLXSBJPZ_FKWLPPTX
        {
            get { return _XLXSBJPZ_FKWLPPTX; }
            set { _XLXSBJPZ_FKWLPPTX = value; }
        }
        public string XLXSBJPZ_BZDPPDY
        {
            get { return _XLXSBJPZ_BZDPPDY; }
            set { _XLXSBJPZ_BZDPPDY = value; }
        }
        public string XLXSBJPZ_JLBJWCSJ
        {
            get { return _XLXSBJPZ_JLBJWCSJ; }
            set { _XLXSBJPZ_JLBJWCSJ = value; }
        }
        public string XLXSBJPZ_XSZBXX
        {
            get { return _XLXSBJPZ_XSZBXX; }
            set { _XLXSBJPZ_XSZBXX = value; }
        }
        public string XLXSBJPZ_MRCPYT
        {
            get { return _XLXSBJPZ_MRCPYT; }
            set { _XLXSBJPZ_MRCPYT = value; }
        }
        public string XLXSBJPZ_XSPWQD
        {
            get { return _XLXSBJPZ_XSPWQD; }
            set { _XLXSBJPZ_XSPWQD = value; }
        }
        public string XLXSBJPZ_GXXSBJXDWL
        {
            get { return _XLXSBJPZ_GXXSBJXDWL; }
            set { _XLXSBJPZ_GXXSBJXDWL = value; }
        }
        public string XLXSBJPZ_YXQCPWL
        {
            get { return _XLXSBJPZ_YXQCPWL; }
            set { _XLXSBJPZ_YXQCPWL = value; }
        }
        public string XLXSBJPZ_LCPBSYS
        {
            get { return _XLXSBJPZ_LCPBSYS; }
            set { _XLXSBJPZ_LCPBSYS = value; }
        }
        public string XLXSBJPZ_TCPBSYS
        {
            get { return _XLXSBJPZ_TCPBSYS; }
            set { _XLXSBJPZ_TCPBSYS = value; }
        }
        public string XLXSBJPZ_KHMCXSBL
        {
            get { return _XLXSBJPZ_KHMCXSBL; }
            set { _XLXSBJPZ_KHMCXSBL = value; }
        }
        public string XLXSBJPZ_XHZJSR
        {
            get { return _XLXSBJPZ_XHZJSR; }
            set { _XLXSBJPZ_XHZJSR = value; }
        }
        public string XLXSBJPZ_FZNRDRLM
        {
            get { return _XLXSBJPZ_FZNRDRLM; }
            set { _XLXSBJPZ_FZNRDRLM = value; }
        }
        public string XLXSBJPZ_TJGBFZBLBJ
        {
            get { return _XLXSBJPZ_TJGBFZBLBJ; }
            set { _XLXSBJPZ_TJGBFZBLBJ = value; }
        }
        public string XLXSBJPZ_ZCCF
        {
            get { return _XLXSBJPZ_ZCCF; }
            set { _XLXSBJPZ_ZCCF = value; }
        }
        public string XLXSBJPZ_YFJSGS
        {
            get { return _XLXSBJPZ_YFJSGS; }
            set { _XLXSBJPZ_YFJSGS = value; }
        }
        public string XLXSBJPZ_PJZLSFJRYZ
        {
            get { return _XLXSBJPZ_PJZLSFJRYZ; }
            set { _XLXSBJPZ_PJZLSFJRYZ = value; }
        }
        public string XLXSBJPZ_CFCPBQFBZ
        {
            get { return _XLXSBJPZ_CFCPBQFBZ; }
            set { _XLXSBJPZ_CFCPBQFBZ = value; }
        }
        public string XLXSBJPZ_BCYZDXM
        {
            get { return _XLXSBJPZ_BCYZDXM; }
            set { _XLXSBJPZ_BCYZDXM = value; }
        }
        public string XLXSBJPZ_BCYZDKH
        {
            get { return _XLXSBJPZ_BCYZDKH; }
            set { _XLXSBJPZ_BCYZDKH = value; }
        }
        public string XLXSBJPZ_CLJGXSWS
        {
            get { return _XLXSBJPZ_CLJGXSWS; }
            // Last of the pass-through properties. The methods below read the private fields
            // directly, not through these properties.
            set { _XLXSBJPZ_CLJGXSWS = value; }
        }

        /// <summary>
        /// Returns the backing field of XLXSBJPZ_BMYSLIST directly, with no copying or parsing. The
        /// result is "" until the property is set, or null if null was assigned.
        /// </summary>
        public string GetBMYSLIST()
        {
            return _XLXSBJPZ_BMYSLIST;
        }
        /// <summary>
        /// Builds one comma-led list of units from two sources. The comma-separated XLXSBJPZ_JLDWS
        /// is processed first, then the semicolon-separated XLXSBJPZ_ZDYJLDWS. "自定义" entries are
        /// skipped and repeats are left out. For example, JLDWS "PCS,BOX,PCS,自定义" with ZDYJLDWS
        /// "SET;BOX" gives ",PCS,BOX,SET". Every item in the result is preceded by a comma, and the
        /// result is "" when both sources are null or empty.
        /// </summary>
        public string GetJLDWS()
        {
            // S is the accumulator and starts empty. The first item appended therefore lands at
            // index 1, after a leading comma, which the duplicate test below depends on.
            string S = ""; int i;
            string[] sArray;
            // A null or empty list is skipped entirely, so setting the property to null does not
            // cause an exception in Split.
            if (!string.IsNullOrEmpty(_XLXSBJPZ_JLDWS))
            {
                // RemoveEmptyEntries drops the pieces produced by ",," or by a leading or trailing
                // comma. Pieces are not trimmed, so " PCS" and "PCS" are treated as different
                // units.
                sArray = _XLXSBJPZ_JLDWS.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                for (i = 0; i < sArray.Length; i++)
                {
                    // The "" test can never be true after RemoveEmptyEntries. The "自定义" test
                    // removes that exact entry, with no trimming or case folding.
                    if (!sArray[i].Equals("") && !sArray[i].Equals("自定义"))
                    {
                        // IndexOf returns -1 when the item is absent. Because S always starts with
                        // a comma once it is non-empty, any earlier copy is found at an index of 1
                        // or more, and the item is then skipped. The check is a substring search,
                        // so an item that appears inside an already-added item (for example "OX"
                        // after ",PCS,BOX") is also left out.
                        if (S.IndexOf(sArray[i]) <= 0)
                        { S = S + ","+ sArray[i]; }
                    }
                }
            }
            // The second source follows the same filtering and duplicate rules as the first, but
            // it runs after it. A unit present in both lists therefore appears once, at its
            // position from the first list.
            if (!string.IsNullOrEmpty(_XLXSBJPZ_ZDYJLDWS))
            {
                // The split character here is ';', unlike the ',' used for XLXSBJPZ_JLDWS, so each
                // source must keep its own delimiter for its items to separate correctly.
                sArray = _XLXSBJPZ_ZDYJLDWS.Split(new Char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                for (i = 0; i < sArray.Length; i++)
                {
                    if (!sArray[i].Equals("") && !sArray[i].Equals("自定义"))
                    {
                        if (S.IndexOf(sArray[i]) <= 0)
                        { S = S + "," + sArray[i]; }
                    }
                }
            }
            // The leading comma is not stripped. Callers splitting the result should use
            // RemoveEmptyEntries, or they will get an empty first element.
            return S;
        }

        /// <summary>
        /// Returns true when the flag holds exactly "Y" or "Z". The == operator on strings is an
        /// ordinal, case-sensitive comparison, so "y", " Y", "" and null all return false.
        /// </summary>
        public bool ExistXSCPML()
        {
            if (_XLXSBJPZ_XSCPML == "Y" || _XLXSBJPZ_XSCPML == "Z")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns true only for exactly "Y". Unlike ExistXSCPML, a value of "Z" returns false
        /// here.
        /// </summary>
        public bool ExistGYKH()
        {
            if (_XLXSBJPZ_XSGYKH == "Y")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Raw accessor with no parsing or default substitution. It returns "" when the value was
        /// never set.
        /// </summary>
        public string GetBJSFTJFS()
        {
            return _XLXSBJPZ_BJSFTJFS;
        }

        /// <summary>
        /// Raw accessor paired with GetBJSFTJFS, reading the other backing field in the same way.
        /// </summary>
        public string GetBJXFTJFS()
        {
            return _XLXSBJPZ_BJXFTJFS;
        }

        /// <summary>
        /// Returns the stored default ID as is. No lookup or existence check is made here.
        /// </summary>
        public string GetDefaultXLBZID()
        {
            return _XLXSBJPZ_MRXLBZID;
        }

        /// <summary>
        /// Wraps the stored list in commas so that searching for a comma-wrapped token matches
        /// whole items only, including the first and last. With "A,B" the result is ",A,B,", in
        /// which ",A," and ",B," are both found but ",AB," is not.
        /// </summary>
        public string GetPLTJKXX()
        {
            // If the field is "" or null, string concatenation treats it as empty and the method
            // returns ",,", never null.
            return "," + _XLXSBJPZ_PLTJKXX + ",";
        }

        /// <summary>
        /// Returns the stored filter string unchanged. Its format is whatever the caller stored,
        /// and no validation is done here.
        /// </summary>
        public string GetAttDocFilter()
        {
            return _XLXSBJPZ_FJSCGS;
        }

        /// <summary>
        /// Returns true only when the flag holds exactly "Y". An unset instance holds "" and
        /// returns false.
        /// </summary>
        public bool NeedJGBJJFP()
        {
            if (_XLXSBJPZ_JGBJJFP == "Y")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Reads the same field as the XLXSBJPZ_YXFCDJLDW property and returns true only for
        /// exactly "Y". GetJLDWS builds its list without consulting this flag.
        /// </summary>
        public bool QYFCDJLDW()
        {
            if (_XLXSBJPZ_YXFCDJLDW == "Y")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Every backing field starts as string.Empty, so the getters and helper methods on a new
        /// instance see "" rather than null. The setters can still store null later, and only
        /// GetJLDWS guards against that with IsNullOrEmpty.
        /// </summary>
        private string _XLXSBJPZ_MDID = string.Empty;
        private string _XLXSBJPZ_BJFLIDS = string.Empty;
        private string _XLXSBJPZ_KHJSLY = string.Empty;
        private string _XLXSBJPZ_WHR = string.Empty;
        private string _XLXSBJPZ_WHRID = string.Empty;
        private string _XLXSBJPZ_WHSJ = string.Empty;
        private string _XLXSBJPZ_XMJSLY = string.Empty;
        private string _XLXSBJPZ_KHBT = string.Empty;
        private string _XLXSBJPZ_WBBJDJXYS = string.Empty;
        private string _XLXSBJPZ_QYBJDXTH = string.Empty;
        private string _XLXSBJPZ_WBBJDDRYZ = string.Empty;
        private string _XLXSBJPZ_XMBT = string.Empty;
        private string _XLXSBJPZ_CLYLZJFS = string.Empty;
        private string _XLXSBJPZ_ALMXZBJCL = string.Empty;
        private string _XLXSBJPZ_ZDBMIDS = string.Empty;
        private string _XLXSBJPZ_XZKHYQ = string.Empty;
        private string _XLXSBJPZ_XZXMYQ = string.Empty;
        private string _XLXSBJPZ_BMYSLIST = string.Empty;
        private string _XLXSBJPZ_SQXMBAGL = string.Empty;
        private string _XLXSBJPZ_KHTXYXZ = string.Empty;
        private string _XLXSBJPZ_KHMCCF = string.Empty;
        private string _XLXSBJPZ_KHLXRCF = string.Empty;
        private string _XLXSBJPZ_LXDHCF = string.Empty;
        private string _XLXSBJPZ_XMMCCF = string.Empty;
        private string _XLXSBJPZ_XMMCCZCF = string.Empty;
        private string _XLXSBJPZ_XMMCCZCFGS = string.Empty;
        private string _XLXSBJPZ_XMMCTSCZ = string.Empty;
        private string _XLXSBJPZ_CPCF = string.Empty;
        private string _XLXSBJPZ_CPCFBL = string.Empty;
        private string _XLXSBJPZ_CPCFGS = string.Empty;
        private string _XLXSBJPZ_CPFDCF = string.Empty;
        private string _XLXSBJPZ_MXTMCBL = string.Empty;
        private string _XLXSBJPZ_MXFDS = string.Empty;
        private string _XLXSBJPZ_XYFDSCFBL = string.Empty;
        private string _XLXSBJPZ_DYFDSCFBL = string.Empty;
        private string _XLXSBJPZ_CPSLCF = string.Empty;
        private string _XLXSBJPZ_CPSLCFGS = string.Empty;
        private string _XLXSBJPZ_CPSLCFBL = string.Empty;
        private string _XLXSBJPZ_XHGGCF = string.Empty;
        private string _XLXSBJPZ_XHGGCFBL = string.Empty;
        private string _XLXSBJPZ_BAXMKHMCCF = string.Empty;
        private string _XLXSBJPZ_BAXMMCCF = string.Empty;
        private string _XLXSBJPZ_BAXMMCTXYCF = string.Empty;
        private string _XLXSBJPZ_WBPPZXSX = string.Empty;
        private string _XLXSBJPZ_TBJCLID = string.Empty;
        private string _XLXSBJPZ_LBJCLID = string.Empty;
        private string _XLXSBJPZ_LHJBJCLID = string.Empty;
        private string _XLXSBJPZ_SJJLYBJCP = string.Empty;
        private string _XLXSBJPZ_MRGXLR = string.Empty;
        private string _XLXSBJPZ_XHJQSX = string.Empty;
        private string _XLXSBJPZ_GGJQSX = string.Empty;
        /// <summary>
        /// The flag read by QYFCDJLDW, kept beside the two unit lists that GetJLDWS merges.
        /// </summary>
        private string _XLXSBJPZ_YXFCDJLDW = string.Empty;
        /// <summary>
        /// Comma-separated unit list used as the first source in GetJLDWS.
        /// </summary>
        private string _XLXSBJPZ_JLDWS = string.Empty;
        /// <summary>
        /// Semicolon-separated unit list used as the second source in GetJLDWS.
        /// </summary>
        private string _XLXSBJPZ_ZDYJLDWS = string.Empty;
        /// <summary>
        /// Flag read by ExistXSCPML, where "Y" and "Z" both count as on.
        /// </summary>
        private string _XLXSBJPZ_XSCPML = string.Empty;
        /// <summary>
        /// Flag read by ExistGYKH, where only "Y" counts as on.
        /// </summary>
        private string _XLXSBJPZ_XSGYKH = string.Empty;
        private string _XLXSBJPZ_CPMLIDS = string.Empty;
        private string _XLXSBJPZ_TDTGSCLID = string.Empty;
        private string _XLXSBJPZ_LDTGSCLID = string.Empty;
        private string _XLXSBJPZ_ZBLRGS = string.Empty;
        private string _XLXSBJPZ_FJSCGS = string.Empty;
        private string _XLXSBJPZ_APPCJSXFS = string.Empty;
        private string _XLXSBJPZ_BJSFTJFS = string.Empty;
        private string _XLXSBJPZ_BJXFTJFS = string.Empty;
        private string _XLXSBJPZ_ZDRGHS = string.Empty;
        private string _XLXSBJPZ_MRXLBZID = string.Empty;
        private string _XLXSBJPZ_XZMXKXX = string.Empty;
        private string _XLXSBJPZ_YJTZRYLIST = string.Empty;
        /// <summary>
        /// List read through GetPLTJKXX, which wraps it in commas on both sides.
        /// </summary>
        private string _XLXSBJPZ_PLTJKXX = string.Empty;
        private string _XLXSBJPZ_TJBXYGHJGML = string.Empty;
        private string _XLXSBJPZ_ZDZD = string.Empty;
        private string _XLXSBJPZ_YCJGXGLM = string.Empty;
        private string _XLXSBJPZ_QYBJCPFZJS = string.Empty;
        private string _XLXSBJPZ_XMKHMCXZ = string.Empty;
        private string _XLXSBJPZ_KHMCXMMCCF = string.Empty;
        private string _XLXSBJPZ_BJY = string.Empty;
        private string _XLXSBJPZ_JGBID = string.Empty;
        private string _XLXSBJPZ_BBYSXH = string.Empty;
        private string _XLXSBJPZ_MRJSFS = string.Empty;
        private string _XLXSBJPZ_JGBJJFP = string.Empty;
        private string _XLXSBJPZ_JLTZHCP = string.Empty;
        private string _XLXSBJPZ_XJYROLEID = string.Empty;
        private string _XLXSBJPZ_SJYROLEID = string.Empty;
        private string _XLXSBJPZ_HJYROLEID = string.Empty;
        private string _XLXSBJPZ_WXHYJGBID = string.Empty;
        private string _XLXSBJPZ_TZBLYZID = string.Empty;
        private string _XLXSBJPZ_KSDYZID = string.Empty;
        private string _XLXSBJPZ_TZBLYZZLX = string.Empty;
        private string _XLXSBJPZ_KSDYZZLX = string.Empty;
        private string _XLXSBJPZ_TBFKZ3BB = string.Empty;
        private string _XLXSBJPZ_FKSZDSCGCXM = string.Empty;
        private string _XLXSBJPZ_MRDYDJ = string.Empty;
        private string _XLXSBJPZ_JGBMRBSX = string.Empty;
        private string _XLXSBJPZ_KSDREJCD = string.Empty;
        private string _XLXSBJPZ_FZCHYZZ = string.Empty;
        private string _XLXSBJPZ_BJDWQFZ = string.Empty;
        private string _XLXSBJPZ_THSFTGKBXH = string.Empty;
        private string _XLXSBJPZ_YSCPCLCBGS1 = string.Empty;
        private string _XLXSBJPZ_CPCFXLBZ = string.Empty;
        private string _XLXSBJPZ_WLQSTZBMIDS = string.Empty;
        private string _XLXSBJPZ_WLQSTZRGHS = string.Empty;
        private string _XLXSBJPZ_JGPSTZBMIDS = string.Empty;
        private string _XLXSBJPZ_JGPSTZRGHS = string.Empty;
        private string _XLXSBJPZ_JGFKZD = string.Empty;
        private string _XLXSBJPZ_KHJFKZD = string.Empty;
        private string _XLXSBJPZ_JGBJGFKZD = string.Empty;
        private string _XLXSBJPZ_BQKTZZDXJ = string.Empty;
        private string _XLXSBJPZ_BQKTZBJ = string.Empty;
        private string _XLXSBJPZ_YXTZCZBFZR = string.Empty;
        private string _XLXSBJPZ_MRZDR = string.Empty;
        private string _XLXSBJPZ_ZDZDLX = string.Empty;
        private string _XLXSBJPZ_ZDZDYF = string.Empty;
        private string _XLXSBJPZ_ZDQRWPID = string.Empty;
        private string _XLXSBJPZ_JLXJXXHZFS = string.Empty;
        private string _XLXSBJPZ_YLZDMXTZ = string.Empty;
        private string _XLXSBJPZ_BJSLMRYZ = string.Empty;
        private string _XLXSBJPZ_PFBJRBJ = string.Empty;
        private string _XLXSBJPZ_FKWLPPTX = string.Empty;
        private string _XLXSBJPZ_BZDPPDY = string.Empty;
        private string _XLXSBJPZ_JLBJWCSJ = string.Empty;
        private string _XLXSBJPZ_XSZBXX = string.Empty;
        private string _XLXSBJPZ_MRCPYT = string.Empty;
        private string _XLXSBJPZ_XSPWQD = string.Empty;
        private string _XLXSBJPZ_GXXSBJXDWL = string.Empty;
        private string _XLXSBJPZ_YXQCPWL = string.Empty;
        private string _XLXSBJPZ_LCPBSYS = string.Empty;
        private string _XLXSBJPZ_TCPBSYS = string.Empty;
        private string _XLXSBJPZ_KHMCXSBL = string.Empty;
        private string _XLXSBJPZ_XHZJSR = string.Empty;
        private string _XLXSBJPZ_FZNRDRLM = string.Empty;
        private string _XLXSBJPZ_TJGBFZBLBJ = string.Empty;
        private string _XLXSBJPZ_ZCCF = string.Empty;
        private string _XLXSBJPZ_YFJSGS = string.Empty;
        private string _XLXSBJPZ_PJZLSFJRYZ = string.Empty;
        private string _XLXSBJPZ_CFCPBQFBZ = string.Empty;
        private string _XLXSBJPZ_BCYZDXM = string.Empty;
        private string _XLXSBJPZ_BCYZDKH = string.Empty;
        private string _XLXSBJPZ_CLJGXSWS = string.Empty;
    }
}
