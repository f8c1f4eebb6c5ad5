/*
 * Builds the help entries for the settings form INPUTCONFIG and keeps them in the shared static
 * tip_ctl list, which Get_ToolTip later filters by form name. Each ToolTip_Ctl pairs a control
 * name and Korean help text with an inactive WinForms ToolTip from insert_ToolTip. That ToolTip's
 * title is the entry's number and its Tag is the page name. Get_ToolTip finds nothing until
 * Init_ToolTip has run, and each further run appends another copy of every entry. toolTip1_Draw
 * paints owner-drawn tooltips with a fixed font.
 */
using DevExpress.Utils.Drawing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace selvalin
{
    public static class clsToolTip
    {
        public static void Init_ToolTip()
        {
            try
            {
                // Each entry gets its own new ToolTip_Ctl, because reusing one object would make
                // every list item the same reference. Only kor_msg is filled; the English,
                // Vietnamese and Chinese texts stay empty.
                ToolTip_Ctl tip = new ToolTip_Ctl();

                // ["폼","콘트롤명","Page_basic","영어","베트남어","중국어","한글"]

                //해재고 설정
                tip.form_nm = "INPUTCONFIG";
                tip.control_nm = "Combobox_basic_stock";
                tip.gubun = "Page_basic";
                tip.eng_msg = "";
                tip.viet_msg = "";
                tip.chn_msg = "";
                tip.kor_msg = "선입선출법:선입고된 재고가 먼저 출고됨" + "\r\n" +
                                      "총평균법:재고의 원가를 합산하여 나누는 방식";
                // The title "1." matches the number this message carries in the page-level summary
                // built last, so a text change here has to be repeated there.
                tip.tool_tip = insert_ToolTip("1.", tip.gubun);
                tip_ctl.Add(tip);
                //메세지 설정
                tip = new ToolTip_Ctl();
                tip.form_nm = "INPUTCONFIG";
                tip.control_nm = "Combobox_masseage";
                tip.gubun = "Page_basic";
                tip.eng_msg = "";
                tip.viet_msg = "";
                tip.chn_msg = "";
                tip.kor_msg = "저장하지 않을 경우 메시지 표시" + "\r\n" +
                                      "전표 등을 실행 후 저장 없이 종료 시 경고 메시지 표시";
                tip.tool_tip = insert_ToolTip("2.", tip.gubun);
                tip_ctl.Add(tip); 
                //자리수설정
                tip = new ToolTip_Ctl();
                tip.form_nm = "INPUTCONFIG";
                tip.control_nm = "Combobox_basic_process_unit";
                tip.gubun = "Page_basic";
                tip.eng_msg = "";
                tip.viet_msg = "";
                tip.chn_msg = "";
                tip.kor_msg = "자리수와 이하 처리방법" + "\r\n" +
                                      "소수 둘째자리까지 처리가능" + "\r\n" +
                                      "매출 매입전표에서 수량과 금액이 소수점까지 표현" + "\r\n" +
                                      "공급가액과 부가세는 소수점으로 계산되지 않음" + "\r\n" +
                                      "값이 5이상일 경우 반올림되며, 5미만일 경우 절삭" + "\r\n" +
                                      "반영여부를 선택하여 적용할 수 있음";
                tip.tool_tip = insert_ToolTip("3.", tip.gubun);
                tip_ctl.Add(tip); 
                //적정재고설정
                tip = new ToolTip_Ctl();
                tip.form_nm = "INPUTCONFIG";
                tip.control_nm = "Checkbox_remainunit";
                tip.gubun = "Page_basic";
                tip.eng_msg = "";
                tip.viet_msg = "";
                tip.chn_msg = "";
                tip.kor_msg = "상품정보에 적정재고가 입력되어" + "\r\n" +
                                      "있을 경우 재고 부족 시 알림";
                tip.tool_tip = insert_ToolTip("4.", tip.gubun);
                tip_ctl.Add(tip);  
                //신용한도 설정
                tip = new ToolTip_Ctl();
                tip.form_nm = "INPUTCONFIG";
                tip.control_nm = "Checkbox_limitprice";
                tip.gubun = "Page_basic";
                tip.eng_msg = "";
                tip.viet_msg = "";
                tip.chn_msg = "";
                tip.kor_msg = "거래처정보의 신용한도에 입력되어" + "\r\n" +
                                      "있을 경우 한도금액 초과시 알림";
                tip.tool_tip = insert_ToolTip("5.", tip.gubun);
                tip_ctl.Add(tip);
                //데이터위치
                tip = new ToolTip_Ctl();
                tip.form_nm = "INPUTCONFIG";
                tip.control_nm = "Textbox_basic_db";
                tip.gubun = "Page_basic";
                tip.eng_msg = "";
                tip.viet_msg = "";
                tip.chn_msg = "";
                tip.kor_msg = "현재 사용하고 있는 데이터의 위치를 표시";
                tip.tool_tip = insert_ToolTip("6.", tip.gubun);
                tip_ctl.Add(tip);
                //부가세 설정
                tip = new ToolTip_Ctl();
                tip.form_nm = "INPUTCONFIG";
                tip.control_nm = "Combo_tax";
                tip.gubun = "Page_basic";
                tip.eng_msg = "";
                tip.viet_msg = "";
                tip.chn_msg = "";
                tip.kor_msg = "상품 출고시 해당하는 부가세를 설정(매출/매입전표 전체에 동일한 부가세를 적용)";
                tip.tool_tip = insert_ToolTip("7.", tip.gubun);
                tip_ctl.Add(tip);
                //백업설정
                tip = new ToolTip_Ctl();
                tip.form_nm = "INPUTCONFIG";
                tip.control_nm = "Checkbox_basic_backup";
                tip.gubun = "Page_basic";
                tip.eng_msg = "";
                tip.viet_msg = "";
                tip.chn_msg = "";
                tip.kor_msg = "네트위크용은 메인에만 데이터 저장이 되므로 메인외의 피씨에서는 체크를 해제해도 됨.";
                tip.tool_tip = insert_ToolTip("8.", tip.gubun);
                tip_ctl.Add(tip);
                //종료버튼 설정
                tip = new ToolTip_Ctl();
                tip.form_nm = "INPUTCONFIG";
                tip.control_nm = "Checkbox_exitcheck";
                tip.gubun = "Page_basic";
                tip.eng_msg = "";
                tip.viet_msg = "";
                tip.chn_msg = "";
                tip.kor_msg = "체크를 없애시면 실수로 프로그램 종료 버튼을 누를 경우 메시지 없이 바로 종료됨";
                tip.tool_tip = insert_ToolTip("9.", tip.gubun);
                tip_ctl.Add(tip);
                // The last entry targets the page itself and joins all nine messages in order.
                // Each message is prefixed with its title number, and its continuation lines are
                // indented by two spaces.
                tip = new ToolTip_Ctl();
                tip.form_nm = "INPUTCONFIG";
                tip.control_nm = "Page_basic";
                tip.gubun = "Page_basic";
                tip.eng_msg = "";
                tip.viet_msg = "";
                tip.chn_msg = "";
                tip.kor_msg = "1. 선입선출법:선입고된 재고가 먼저 출고됨\r\n  총평균법:재고의 원가를 합산하여 나누는 방식\r\n";
                tip.kor_msg += "2. 저장하지 않을 경우 메시지 표시\r\n  전표 등을 실행 후 저장 없이 종료 시 경고 메시지 표시\r\n";
                tip.kor_msg += "3. 자리수와 이하 처리방법\r\n  소수 둘째자리까지 처리가능\r\n  매출 매입전표에서 수량과 금액이 소수점까지 표현\r\n  공급가액과 부가세는 소수점으로 계산되지 않음\r\n  값이 5이상일 경우 반올림되며, 5미만일 경우 절삭\r\n  반영여부를 선택하여 적용할 수 있음\r\n";
                tip.kor_msg += "4. 상품정보에 적정재고가 입력되어\r\n  있을 경우 재고 부족 시 알림\r\n";
                tip.kor_msg += "5. 거래처정보의 신용한도에 입력되어\r\n  있을 경우 한도금액 초과시 알림\r\n";
                tip.kor_msg += "6. 현재 사용하고 있는 데이터의 위치를 표시\r\n";
                tip.kor_msg += "7. 상품 출고시 해당하는 부가세를 설정(매출/매입전표 전체에 동일한 부가세를 적용)\r\n";
                tip.kor_msg += "8. 네트위크용은 메인에만 데이터 저장이 되므로 메인외의 피씨에서는 체크를 해제해도 됨.\r\n";
                tip.kor_msg += "9. 체크를 없애시면 실수로 프로그램 종료 버튼을 누를 경우 메시지 없이 바로 종료됨\r\n";
                tip.kor_msg += "\r\n";
                // Titled with the settings page name (환경설정 - 기본설정) instead of a number.
                tip.tool_tip = insert_ToolTip("환경설정 - 기본설정", tip.gubun);
                tip_ctl.Add(tip);
            }
            catch(Exception ex)
            {
                // An error stops adding entries and leaves those already added in tip_ctl.
                SelvaLin_Common.exception(ex.ToString());
            }


        }

        static System.Windows.Forms.ToolTip insert_ToolTip(string ToolTipTitle, string tag, bool balloon = false)
        {
            System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();

            // Inactive, the tooltip shows nothing until Active is set. The message text is not put
            // on the ToolTip here; it stays in the entry's kor_msg.
            toolTip.Active = false;
            toolTip.IsBalloon = false;
            toolTip.UseAnimation = true;
            toolTip.BackColor = Color.White;
            // With OwnerDraw off, the system paints these tooltips and toolTip1_Draw is not raised
            // for them.
            toolTip.OwnerDraw = false;
            toolTip.ToolTipIcon = ToolTipIcon.Info;
            toolTip.ToolTipTitle = ToolTipTitle;
            toolTip.UseFading = true;
            // Tag holds the page name passed in as gubun.
            toolTip.Tag = tag;

            return toolTip;
        }

        public static void toolTip1_Draw(object sender, DrawToolTipEventArgs e)
        {
            // Runs only for ToolTips with OwnerDraw on, such as the one from
            // SelvaLin_Common.init_ToolTip. It fills the background with that ToolTip's BackColor,
            // draws the border, then draws the text in black 9-point 굴림 at a 2-pixel inset.
            Font f = new Font("굴림", 9f);
            e.DrawBackground();
            e.DrawBorder();
            e.Graphics.DrawString(e.ToolTipText, f, Brushes.Black, new PointF(2, 2));
        }

        public static List<System.Windows.Forms.ToolTip> Get_ToolTip(string formName)
        {
            List<System.Windows.Forms.ToolTip> rtnToolTip = new List<System.Windows.Forms.ToolTip>();

            try
            {
                // Entries come back in insertion order, and an unknown form name gives an empty
                // list. An exception is logged and whatever was collected so far is returned.
                foreach (ToolTip_Ctl x in tip_ctl)
                {
                    if (x.form_nm == formName)
                    {
                        rtnToolTip.Add(x.tool_tip);
                    }
                }
            }
            catch (Exception ex)
            {
                SelvaLin_Common.exception(ex.ToString());
            }

            return rtnToolTip;
        }

        /// <summary>
        /// Static and never cleared here, so entries live for the whole process and accumulate on
        /// repeated Init_ToolTip calls.
        /// </summary>
        public static List<ToolTip_Ctl> tip_ctl = new List<ToolTip_Ctl>();
    }

    /// <summary>
    /// One help entry: form, page (gubun), control, the text per language and the ToolTip built for
    /// it.
    /// </summary>
    public class ToolTip_Ctl
    {
        public string form_nm { get; set; }
        public string gubun { get; set; }
        public string control_nm { get; set; }
        public string eng_msg { get; set; }
        public string viet_msg { get; set; }
        public string chn_msg { get; set; }
        public string kor_msg { get; set; }
        public string tag { get; set; }
        public System.Windows.Forms.ToolTip tool_tip { get; set; }
    }
}
