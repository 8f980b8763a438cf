/*
 * Runs the bill page's pre-save checks and fills in derived fields before the base save goes
 * ahead. It works out the value for txtXZQHID from the cascading selection controls. On Append or
 * Copy it generates the bill ID and stamps the applicant fields, and on every save it stamps the
 * maintainer fields. It clears hidden inputs and renumbers the display order of the detail grid
 * rows. When a configuration row in XLXSBJPZ asks for checks, it recomputes each row's amount and
 * product price and compares them with the stored values. Returning false stops the save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL;
using BraraRia.N_MISPRO;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
namespace BraraRia.Entities
{
    public partial class XLBJDInfo : BDOBillBase
    {
        /// <summary>
        /// Returns false to cancel the save after showing a message. Only when every check passes
        /// is the base implementation's result returned.
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // The first non-empty value among cbxKHSZDCOUNTY, cbxKHSZDCITY and cbxKHSZDPRO wins.
            // If all three are blank, txtXZQHID is cleared. The ID generation below reads this
            // value, so this step must run first.
            if (!this.cbxKHSZDCOUNTY.SelectedValue.Trim().Equals(""))
            {
                this.txtXZQHID.Value = this.cbxKHSZDCOUNTY.SelectedValue.Trim();
            }
            else
            {
                if (!this.cbxKHSZDCITY.SelectedValue.Trim().Equals(""))
                {
                    this.txtXZQHID.Value = this.cbxKHSZDCITY.SelectedValue.Trim();
                }
                else
                {
                    if (!this.cbxKHSZDPRO.SelectedValue.Trim().Equals(""))
                    {
                        this.txtXZQHID.Value = this.cbxKHSZDPRO.SelectedValue.Trim();
                    }
                    else
                    {
                        this.txtXZQHID.Value = "";
                    }
                }
            }

            // Both states are checked with the non-short-circuit operator, which evaluates both
            // sides. ID generation and applicant stamping happen only for Append or Copy.
            if ((this.ControlState == TControlState.Append) | (this.ControlState == TControlState.Copy))
            {
                // An ID the user already entered or loaded is kept. One is generated only when the
                // box is empty.
                if (this.txtBJDID.Text.Trim().Equals(""))
                {
                    string strMsg = string.Empty;
                    string strBJDID = string.Empty;
                    XLBJDUtils.GetBJDID(this.txtXZQHID.Value.Trim(), this.cbxBJFLID.SelectedValue.Trim(), this.cbxSYDWID.SelectedValue.Trim(), 100860000, this.txtTJ.Value, ref strBJDID, ref strMsg);
                    // Any message from GetBJDID aborts the save before the grid is touched, even
                    // if an ID was also returned.
                    if (!string.IsNullOrEmpty(strMsg))
                    {
                        this.ShowMessage(strMsg);
                        return false;
                    }
                    this.txtBJDID.Text = strBJDID;
                }

                // The applicant fields are set only for new or copied bills. The maintainer fields
                // further down are overwritten on every save.
                this.txtSQR.Value = CurSession.UserName;
                this.txtSQRGH.Value = CurSession.UserId;
                this.txtSQRID.Value = CurSession.RYID;
                this.txtSQRQ.Value = DateTime.Now.ToString().Trim();

                // The selected category has its single quotes doubled before it goes into the SQL
                // literal. If any row in XLXSBJFLBJRHQCL matches the category, txtCLHQJGBID gets
                // the fixed marker "ZZZZZZZZ". Otherwise it gets the cbxJGBID selection.
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJFLBJRHQCL_BJCLID from XLXSBJFLBJRHQCL where XLXSBJFLBJRHQCL_BJFLID='{0}'", this.cbxBJFLID.SelectedValue.Trim().Replace("'", "''"))))
                {
                    this.txtCLHQJGBID.Value = "ZZZZZZZZ";
                }
                else
                {
                    this.txtCLHQJGBID.Value = this.cbxJGBID.SelectedValue.Trim();
                }
            }
            this.txtWHR.Text = CurSession.UserName.Trim();
            this.txtWHRID.Value = CurSession.UserId.Trim();
            this.datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now.ToString());

            // This is copied after possible generation, so the entity carries the new ID.
            this.entity.BJDID = this.txtBJDID.Text;
            // Hidden selectors are blanked so their stale values are not saved. When visible, the
            // selection is mirrored into txtFKQXNR.
            if (!cbxFKQXNR.Visible)
                cbxFKQXNR.SelectedValue = "";
            else
                this.txtFKQXNR.Text = cbxFKQXNR.SelectedValue;

            if (!cbxPJLX.Visible)
                cbxPJLX.SelectedValue = "";

            // Hidden numeric inputs are saved as 0 rather than with leftover values.
            if (!txtTJ.Visible)
                txtTJ.Value = 0;
            if (!txtLJ.Visible)
                txtLJ.Value = 0;

            // This is the first display-order number for the current page. For example, with
            // PageSize 20 and CurrentPageIndex 3, the value is 20*2+1 = 41. With CurrentPageIndex
            // 0, the value is not positive, so the renumbering below is skipped.
            int iXSSX = pgBar.PageSize * (pgBar.CurrentPageIndex - 1) + 1;
            // Every row edit in this loop sits between BeginUpdate and EndUpdate. The later
            // checking loop runs after EndUpdate.
            this.grdXLBJDMX.BeginUpdate();

            // txtBJDYZ holds comma-separated entries whose part before "|" is a factor key. For an
            // entry ending in "()", such as "BJ03|x()", the row's TZYZ_BJ03 column is set to "0".
            string[] sTZDisYZID = this.txtBJDYZ.Text.Trim().Split(',');
            foreach (GridViewRow row in this.grdXLBJDMX.NewRows)
            {
                // Rows marked with EditAction "D" get no factor reset and no display number.
                if (!row.Attributes["EditAction"].Equals("D"))
                {
                    for (int i = 0; i < this.grdXLBJDMX.Columns.Count; i++)
                    {
                        if (this.grdXLBJDMX.Columns[i].DataField.StartsWith("TZYZ_"))
                        {
                            for (int k = 0; k < sTZDisYZID.Length; k++)
                            {
                                if (this.grdXLBJDMX.Columns[i].DataField.Equals("TZYZ_" + sTZDisYZID[k].Split('|')[0]) && sTZDisYZID[k].EndsWith("()"))
                                    this.grdXLBJDMX.EditRow(row, this.grdXLBJDMX.Columns[i].DataField, "0");
                            }
                        }
                    }
                }



                // The numbers are renumbered only when no filter is active. The counter advances
                // only on non-deleted rows, so the numbers stay consecutive, such as 41, 42, 43.
                if (!IsFilterState())
                {
                    if (!row.Attributes["EditAction"].Equals("D") && iXSSX > 0)
                    {
                        this.grdXLBJDMX.EditRow(row, "XLXSBJDMX_XSSX", Convert.ToString(iXSSX++));
                    }
                }
            }

            // The customer value comes from whichever of the two inputs is visible.
            if (this.txtKHID.Visible)
                this.txtHidKHID.Value = this.txtKHID.Text.Trim();
            else
                this.txtHidKHID.Value = cbxKHID.SelectedValue.Trim();
            this.grdXLBJDMX.EndUpdate();

            this.State = this.ControlState;
            // The per-row checks run only when the XLXSBJPZ row for MDID 100860000 has a non-blank
            // BJCSJYLM. Each individual check also needs a specific phrase inside that column.
            if (CMISproDataBase.ExistsRecord("DBERP", "select 1 from XLXSBJPZ where XLXSBJPZ_MDID=100860000 and isnull(XLXSBJPZ_BJCSJYLM,' ')<>' ' "))
            {
                // The category info, the formula and both factor maps are loaded once, before the
                // row loop, and shared by all rows.
                BJFLXX bjflXX = XLBJDUtils.GetBJFLXX(cbxBJFLID.SelectedValue.Trim());
                string tzqcpbjgs = XLBJDUtils.GetTZQCPBJGS(cbxBJFLID.SelectedValue.Trim());
                Dictionary<string, string> tjyzidxx = XLBJDUtils.GetTJYZIDXX("BJD");
                Dictionary<string, string> tyzzyzidxx = XLBJDUtils.GetTYZZYZIDXX("BJD");
                string sBJFLCPBJMRXSWS = bjflXX.XLXSBJFL_CPBJMRXSWS.Trim();
                foreach (GridViewRow row in this.grdXLBJDMX.NewRows)
                {
                    if (row.Attributes["EditAction"].Equals("D"))
                        continue;
                    // These values are read for each non-deleted row. The twenty
                    // TZYZ_BJ01..TZYZ_BJ20 values are used only by the formula path (GetTZQCPBJ).
                    string sXH = this.grdXLBJDMX.GetValueByFieldName("XLXSBJDMX_XH", row).Trim();
                    string sXSSX = this.grdXLBJDMX.GetValueByFieldName("XLXSBJDMX_XSSX", row).Trim();
                    string strYZBH01 = this.grdXLBJDMX.GetValueByFieldName("TZYZ_BJ01", row).Trim();
                    string strYZBH02 = this.grdXLBJDMX.GetValueByFieldName("TZYZ_BJ02", row).Trim();
                    string strYZBH03 = this.grdXLBJDMX.GetValueByFieldName("TZYZ_BJ03", row).Trim();
                    string strYZBH04 = this.grdXLBJDMX.GetValueByFieldName("TZYZ_BJ04", row).Trim();
                    string strYZBH05 = this.grdXLBJDMX.GetValueByFieldName("TZYZ_BJ05", row).Trim();
                    string strYZBH06 = this.grdXLBJDMX.GetValueByFieldName("TZYZ_BJ06", row).Trim();
                    string strYZBH07 = this.grdXLBJDMX.GetValueByFieldName("TZYZ_BJ07", row).Trim();
                    string strYZBH08 = this.grdXLBJDMX.GetValueByFieldName("TZYZ_BJ08", row).Trim();
                    string strYZBH09 = this.grdXLBJDMX.GetValueByFieldName("TZYZ_BJ09", row).Trim();
                    string strYZBH10 = this.grdXLBJDMX.GetValueByFieldName("TZYZ_BJ10", row).Trim();
                    string strYZBH11 = this.grdXLBJDMX.GetValueByFieldName("TZYZ_BJ11", row).Trim();
                    string strYZBH12 = this.grdXLBJDMX.GetValueByFieldName("TZYZ_BJ12", row).Trim();
                    string strYZBH13 = this.grdXLBJDMX.GetValueByFieldName("TZYZ_BJ13", row).Trim();
                    string strYZBH14 = this.grdXLBJDMX.GetValueByFieldName("TZYZ_BJ14", row).Trim();
                    string strYZBH15 = this.grdXLBJDMX.GetValueByFieldName("TZYZ_BJ15", row).Trim();
                    string strYZBH16 = this.grdXLBJDMX.GetValueByFieldName("TZYZ_BJ16", row).Trim();
                    string strYZBH17 = this.grdXLBJDMX.GetValueByFieldName("TZYZ_BJ17", row).Trim();
                    string strYZBH18 = this.grdXLBJDMX.GetValueByFieldName("TZYZ_BJ18", row).Trim();
                    string strYZBH19 = this.grdXLBJDMX.GetValueByFieldName("TZYZ_BJ19", row).Trim();
                    string strYZBH20 = this.grdXLBJDMX.GetValueByFieldName("TZYZ_BJ20", row).Trim();
                    string sTZZDXJ = this.grdXLBJDMX.GetValueByFieldName("XLXSBJDMX_TZZDXJ", row).Trim();
                    double dCPBJ = CMISproConvert.StrToFloat(this.grdXLBJDMX.GetValueByFieldName("XLXSBJDMX_CPBJ", row), 0);
                    double dBJSL = CMISproConvert.StrToFloat(this.grdXLBJDMX.GetValueByFieldName("XLXSBJDMX_BJSL", row), 0);
                    double dJE = CMISproConvert.StrToFloat(this.grdXLBJDMX.GetValueByFieldName("XLXSBJDMX_BJJE", row), 0);
                    string sTZBJ = this.grdXLBJDMX.GetValueByFieldName("XLXSBJDMX_BJTJCZ", row).Trim();

                    double dTZCPBJ = CMISproConvert.StrToFloat(this.grdXLBJDMX.GetValueByFieldName("XLXSBJDMX_TZCPBJ", row), 0);

                    // This is the amount check. Both sides are rounded to 2 places, and a
                    // difference over 0.01 fails. For example, 12.5 * 3 = 37.50 against a stored
                    // 37.52 differs by 0.02 and fails, but only when the configuration contains
                    // '报价数量'. The first failing row logs via InsBJCSYCRZ, names its display order
                    // and stops the save.
                    if (Math.Abs(NumberUtils.RoundX(dCPBJ * dBJSL, 2) - NumberUtils.RoundX(dJE, 2)) > 0.01)
                    {
                        if (CMISproDataBase.ExistsRecord("DBERP", "select 1 from XLXSBJPZ where XLXSBJPZ_MDID=100860000 and isnull(XLXSBJPZ_BJCSJYLM,' ') like '%报价数量%' "))
                        {
                            InsBJCSYCRZ(txtBJDID.Text.Trim(), CMISproConvert.StrToFloat(sXH), "报价金额和报价*报价数量计算结果不一致");
                            this.ShowMessage("显示顺序【" + sXSSX + "】的明细报价金额和报价*报价数量计算结果不一致，请重新检查！");
                            return false;
                        }
                    }

                    // Rows whose BJTJCZ equals "SSBJ" skip the price recomputation entirely.
                    if (!sTZBJ.Equals("SSBJ"))
                    {
                        // An empty map is passed to GetTZQCPBJ.
                        Dictionary<string, string> dicYZID = new Dictionary<string, string>();
                        #region 计算成品报价
                        double dPrice = 0;

                        string strUnTZDYZ = this.txtXSJEYZ.Text.Trim();
                        double dbBJ = CMISproConvert.StrToFloat(this.grdXLBJDMX.GetValueByFieldName("XLXSBJDMX_JGBBJ", row), 0);
                        // A non-empty category formula takes precedence. Otherwise the
                        // factor-by-factor calculation runs, but only for a non-zero list price
                        // (JGBBJ). With a zero list price, dPrice stays 0 and the comparison below
                        // is skipped.
                        if (!tzqcpbjgs.Equals(""))
                        {
                            dPrice = XLBJDUtils.GetTZQCPBJ(dbBJ.ToString(), strYZBH01, strYZBH02, strYZBH03, strYZBH04, strYZBH05, strYZBH06, strYZBH07, strYZBH08, strYZBH09, strYZBH10, strYZBH11, strYZBH12, strYZBH13, strYZBH14, strYZBH15, strYZBH16, strYZBH17, strYZBH18, strYZBH19, strYZBH20, dicYZID, tzqcpbjgs, sTZZDXJ);
                        }
                        else
                        {
                            if (dbBJ != 0)
                            {
                                Dictionary<string, double> dicTZ = new Dictionary<string, double>();
                                Dictionary<string, double> dicTY = new Dictionary<string, double>();
                                // This is the first of four passes over the factor columns between
                                // sConColumnsCount and Count - sAddColumnsCount. Each pass uses
                                // the DataField after its five-character prefix as the key. Each
                                // pass skips the next column when the current key text appears
                                // anywhere in txtXSJEYZ, which is a substring match. This pass
                                // sums the row values of columns whose key dicValueContained finds
                                // in tyzzyzidxx into dicTY.
                                for (int i = sConColumnsCount; i < this.grdXLBJDMX.Columns.Count - sAddColumnsCount; i++)
                                {
                                    string cName = this.grdXLBJDMX.Columns[i].DataField;
                                    string sDispName = this.grdXLBJDMX.Columns[i].HeaderText.Trim().Replace("()", "").Replace("(%)", "").Replace("(元)", "");
                                    if (dicValueContained(tyzzyzidxx, cName.Substring(5)))
                                    {
                                        if (!dicTY.ContainsKey(cName.Substring(5)))
                                            dicTY.Add(cName.Substring(5), CMISproConvert.StrToFloat(this.grdXLBJDMX.GetValueByFieldName(cName, row), 0));
                                        else
                                            dicTY[cName.Substring(5)] = dicTY[cName.Substring(5)] + CMISproConvert.StrToFloat(this.grdXLBJDMX.GetValueByFieldName(cName, row), 0);
                                    }

                                    string sCName = cName.Replace("TZYZ_", "");
                                    if (strUnTZDYZ.Contains(sCName))
                                        i++;
                                }

                                // The second pass builds dicTZ, keyed by the factor ID from
                                // tjyzidxx. Columns that share an ID have their values summed.
                                // Both indexers throw KeyNotFoundException if a column key is
                                // missing from either map, so every factor column in range must be
                                // present in both.
                                for (int i = sConColumnsCount; i < this.grdXLBJDMX.Columns.Count - sAddColumnsCount; i++)
                                {
                                    string cName = this.grdXLBJDMX.Columns[i].DataField;
                                    string sDispName = this.grdXLBJDMX.Columns[i].HeaderText.Trim().Replace("()", "").Replace("(%)", "").Replace("(元)", "");
                                    string sYZID = tjyzidxx[cName.Substring(5)];
                                    double cValue = CMISproConvert.StrToFloat(this.grdXLBJDMX.GetValueByFieldName(cName, row), 0);

                                    // When the column maps to a non-empty ID in tyzzyzidxx, its
                                    // value is converted by GetTYZZ using the dicTY totals from
                                    // the first pass.
                                    string sTZZYZID = tyzzyzidxx[cName.Substring(5)];
                                    // 如果体积因子不为空需要先转换一下体积因子数值
                                    if (!sTZZYZID.Equals(""))
                                    {
                                        cValue = GetTYZZ(sTZZYZID, cValue, dicTY);
                                    }

                                    // IDs that are themselves listed as values in tyzzyzidxx are
                                    // left out of dicTZ, so they only feed conversions.
                                    if (!dicValueContained(tyzzyzidxx, sYZID))
                                    {
                                        if (!dicTZ.ContainsKey(sYZID))
                                        {
                                            dicTZ.Add(sYZID, cValue);
                                        }
                                        else
                                        {
                                            dicTZ[sYZID] = dicTZ[sYZID] + cValue;
                                        }
                                    }

                                    string sCName = cName.Replace("TZYZ_", "");
                                    if (strUnTZDYZ.Contains(sCName))
                                        i++;
                                }

                                // This flag decides whether the additive (JJ) total is added
                                // before or after the multiplicative steps. For example, with list
                                // price 100, JJ 10 and JD 5, JJ first gives (100+10)*1.05 = 115.5,
                                // and JJ last gives 100*1.05+10 = 115.
                                bool sJJFirst_BJDYZ = XLBJDUtils.JJFirst_BJDYZ(cbxBJFLID.SelectedValue.Trim());
                                dPrice = dbBJ;
                                double dTZJJ = 0;
                                // The third pass sums dicTZ values of columns tagged
                                // "key|header(JJ)" in txtBJDYZ. The header has "()", "(%)" and
                                // "(元)" stripped. dicTZ is looked up by the column key here, so
                                // only keys that match a factor ID contribute.
                                for (int i = sConColumnsCount; i < this.grdXLBJDMX.Columns.Count - sAddColumnsCount; i++)
                                {
                                    string cName = this.grdXLBJDMX.Columns[i].DataField;
                                    string sDispName = this.grdXLBJDMX.Columns[i].HeaderText.Trim().Replace("()", "").Replace("(%)", "").Replace("(元)", "");
                                    if (this.txtBJDYZ.Text.Contains(cName.Substring(5) + "|" + sDispName + "(JJ)"))
                                    {
                                        if (dicTZ.ContainsKey(cName.Substring(5)))
                                            dTZJJ = dTZJJ + dicTZ[cName.Substring(5)];
                                    }

                                    string sCName = cName.Replace("TZYZ_", "");
                                    if (strUnTZDYZ.Contains(sCName))
                                        i++;
                                }
                                if (sJJFirst_BJDYZ)
                                {
                                    dPrice = dPrice + dTZJJ;
                                }
                                // The fourth pass applies one step per column, in column order.
                                // The first matching tag wins, so each column contributes at most
                                // one step. The steps are JD ×(1+v/100), KD ÷(1−v/100), DD
                                // ÷(1+v/100), MD ×(1−v/100), MP ×v/100, MX ×v, DX ÷v, and SX. For
                                // example, 100 with KD 20 becomes 125.
                                for (int i = sConColumnsCount; i < this.grdXLBJDMX.Columns.Count - sAddColumnsCount; i++)
                                {
                                    string cName = this.grdXLBJDMX.Columns[i].DataField;
                                    string sDispName = this.grdXLBJDMX.Columns[i].HeaderText.Trim().Replace("()", "").Replace("(%)", "").Replace("(元)", "");
                                    if (this.txtBJDYZ.Text.Contains(cName.Substring(5) + "|" + sDispName + "(JD)"))
                                    {
                                        if (dicTZ.ContainsKey(cName.Substring(5)))
                                            dPrice = dPrice * (1 + dicTZ[cName.Substring(5)] / 100);
                                    }
                                    else if (this.txtBJDYZ.Text.Contains(cName.Substring(5) + "|" + sDispName + "(KD)"))
                                    {
                                        if (dicTZ.ContainsKey(cName.Substring(5)))
                                            dPrice = dPrice / (1 - dicTZ[cName.Substring(5)] / 100);
                                    }
                                    else if (this.txtBJDYZ.Text.Contains(cName.Substring(5) + "|" + sDispName + "(DD)"))
                                    {
                                        if (dicTZ.ContainsKey(cName.Substring(5)))
                                            dPrice = dPrice / (1 + dicTZ[cName.Substring(5)] / 100);
                                    }
                                    else if (this.txtBJDYZ.Text.Contains(cName.Substring(5) + "|" + sDispName + "(MD)"))
                                    {
                                        if (dicTZ.ContainsKey(cName.Substring(5)))
                                            dPrice = dPrice * (1 - dicTZ[cName.Substring(5)] / 100);
                                    }
                                    else if (this.txtBJDYZ.Text.Contains(cName.Substring(5) + "|" + sDispName + "(MP)"))
                                    {
                                        if (dicTZ.ContainsKey(cName.Substring(5)))
                                            dPrice = dPrice * (dicTZ[cName.Substring(5)] / 100);
                                    }
                                    else if (this.txtBJDYZ.Text.Contains(cName.Substring(5) + "|" + sDispName + "(MX)"))
                                    {
                                        if (dicTZ.ContainsKey(cName.Substring(5)))
                                            dPrice = dPrice * dicTZ[cName.Substring(5)];
                                    }
                                    else if (this.txtBJDYZ.Text.Contains(cName.Substring(5) + "|" + sDispName + "(DX)"))
                                    {
                                        if (dicTZ.ContainsKey(cName.Substring(5)))
                                        {
                                            // A zero divisor for DX sets the price to 0 instead of
                                            // dividing.
                                            if (dicTZ[cName.Substring(5)] != 0)
                                            {
                                                dPrice = dPrice / dicTZ[cName.Substring(5)];
                                            }
                                            else
                                            {
                                                dPrice = dPrice * 0;
                                            }
                                        }
                                    }
                                    else if (this.txtBJDYZ.Text.Contains(cName.Substring(5) + "|" + sDispName + "(SX)"))
                                    {
                                        if (dicTZ.ContainsKey(cName.Substring(5)))
                                        {
                                            // SX divides for non-negative values and multiplies
                                            // for negative ones. For example, v=20 gives
                                            // price/0.8, and v=−20 gives price*0.8.
                                            if (dicTZ[cName.Substring(5)] >= 0)
                                                dPrice = dPrice / (1 - dicTZ[cName.Substring(5)] / 100);
                                            else
                                                dPrice = dPrice * (1 + dicTZ[cName.Substring(5)] / 100);
                                        }
                                    }
                                    string sCName = cName.Replace("TZYZ_", "");
                                    if (strUnTZDYZ.Contains(sCName))
                                        i++;
                                }
                                if (!sJJFirst_BJDYZ)
                                {
                                    dPrice = dPrice + dTZJJ;
                                }
                            }
                        }

                        // unTZyz
                        string sUNTZDYZ = txtBTYZ.Text.Trim();
                        // txtBTYZ lists comma-separated factor keys. If any listed column on the
                        // row is 0 or cannot be parsed, the price becomes 0. That also skips the
                        // comparison, which requires a non-zero price.
                        if (!sUNTZDYZ.Equals(""))
                        {
                            foreach (string sOne in sUNTZDYZ.Split(','))
                            {
                                double dYZ = CMISproConvert.StrToFloat(this.grdXLBJDMX.GetValueByFieldName("TZYZ_" + sOne, row).Trim(), 0);
                                if (dYZ == 0)
                                {
                                    dPrice = Math.Abs(dPrice) * 0;
                                    break;
                                }
                            }
                        }

                        // The price is first rounded with RoundSZ to the smaller of the category's
                        // default decimal places and DecimalPlaces. The row's TZCPBJ percentage is
                        // then applied and the result rounded to 2 places. For example, 115.456
                        // with 2 places gives 115.46, and with TZCPBJ 10 this becomes 127.006,
                        // which rounds to 127.01.
                        dPrice = XLBJDUtils.RoundSZ(dPrice, (CMISproConvert.StrToInt(sBJFLCPBJMRXSWS) < DecimalPlaces ? CMISproConvert.StrToInt(sBJFLCPBJMRXSWS) : DecimalPlaces));
                        dPrice = XLBJDUtils.RoundSZ((dPrice * (1 + (dTZCPBJ / 100))), 2);
                        // 比较成品报价是否与DB一致;
                        if (dPrice != 0 && Math.Abs(XLBJDUtils.RoundSZ(dCPBJ, 2) - dPrice) > 0.01)
                        {
                            // A computed non-zero price that differs from the stored CPBJ (rounded
                            // to 2 places) by more than 0.01 fails only when the configuration
                            // contains '调价因子'. The row is logged with its XH, and the save stops
                            // at the first such row.
                            if (CMISproDataBase.ExistsRecord("DBERP", "select 1 from XLXSBJPZ where XLXSBJPZ_MDID=100860000 and isnull(XLXSBJPZ_BJCSJYLM,' ') like '%调价因子%' "))
                            {
                                InsBJCSYCRZ(txtBJDID.Text.Trim(), CMISproConvert.StrToFloat(sXH), "报价和表价*上点系数计算结果不一致");
                                this.ShowMessage("显示顺序【" + sXSSX + "】的明细报价和表价*上点系数计算结果不一致，请重新检查！");
                                return false;
                            }
                        }
                        #endregion
                    }
                }
            }
            // This is reached only when no check returned false. The base hook then decides
            // whether the save proceeds.
            return base.Master_BeforeSaveAction(sender, e);
        }
    }
}
