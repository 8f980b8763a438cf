/*
 * Declares two data types: a mutable holder whose properties each just read and write their own
 * private field with no checks, and an empty entity class whose database binding comes only from
 * its TableMap attribute and from EntityManager. Nothing here computes values or requires any
 * order of calls.
 */
using System.Collections.Generic;
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities {
    /// <summary>
    /// A new instance starts with null strings and dictionary, StudentCount at 0 and both flags
    /// false, until callers assign them.
    /// </summary>
    public class InstitutionStats {
        public InstitutionStats() {
        }

        private string _JGBID;

        public string JGBID {
            get { return _JGBID; }
            set { _JGBID = value; }
        }

        private string _DetailCode;

        public string DetailCode {
            get { return _DetailCode; }
            set { _DetailCode = value; }
        }

        private string _Basis;

        public string Basis {
            get { return _Basis; }
            set { _Basis = value; }
        }

        private int _StudentCount;

        /// <summary>
        /// Any int is accepted, including negative numbers, because the setter has no range check.
        /// </summary>
        public int StudentCount {
            get { return _StudentCount; }
            set { _StudentCount = value; }
        }

        private string _OperationTableId;

        public string OperationTableId {
            get { return _OperationTableId; }
            set { _OperationTableId = value; }
        }

        private string _OperationTableVersionId;

        public string OperationTableVersionId {
            get { return _OperationTableVersionId; }
            set { _OperationTableVersionId = value; }
        }

        private string _CalcMethod;

        public string CalcMethod {
            get { return _CalcMethod; }
            set { _CalcMethod = value; }
        }

        private Dictionary<string, string> _InstitutionMap;

        /// <summary>
        /// The setter keeps the caller's dictionary reference, so later edits to that dictionary
        /// show through this property; it stays null until assigned.
        /// </summary>
        public Dictionary<string, string> InstitutionMap {
            get { return _InstitutionMap; }
            set { _InstitutionMap = value; }
        }

        private bool _IsUpdatedByCheck;

        public bool IsUpdatedByCheck {
            get { return _IsUpdatedByCheck; }
            set { _IsUpdatedByCheck = value; }
        }

        private bool _bNeedTB;

        public bool bNeedTB {
            get { return _bNeedTB; }
            set { _bNeedTB = value; }
        }

        private string _SchoolCode;

        public string SchoolCode {
            get { return _SchoolCode; }
            set { _SchoolCode = value; }
        }

        private string _ClassCode;

        public string ClassCode {
            get { return _ClassCode; }
            set { _ClassCode = value; }
        }
    }

    /// <summary>
    /// These attribute arguments are the only configuration this class declares, so changing its
    /// table binding means editing these values.
    /// </summary>
    [TableMap(DB = "DBERP",
        DbTableName = "XLXSBJZDBJYXX",
        Umid = 100860062,
        IsWorkFlow = false,
        IsAttach = false,
        UseWhr = false)]
    public class ClassChangeRecord : EntityManager {
        public ClassChangeRecord() {
        }
    }
}
