/*
 * Static helpers that share no state and do not call one another: they map a comma-separated list
 * of error codes to a code plus an item count, round or pad numbers to a set number of decimal
 * places, strip whitespace and swap certain punctuation between half-width and full-width forms,
 * test values for null, DBNull or empty text, and rewrite numeric text through a double.
 */
using System;
using System.Data;

namespace Alvorio.PingBiao.QingBiao
{
    public class ComFunction
    {
        /// <summary>
        /// 招标工程量清单错误类型枚举
        /// </summary>
        public enum QingDanErrType
        {
            /// <summary>
            /// GetErrorType expects comma-separated lists of codes 1 to 4.
            /// </summary>
            清单名称错误 = 1,
            项目特征错误 = 2,
            清单单位错误 = 3,
            清单数量错误 = 4,

            缺清单 = 8,
            多清单 = 9
        }

        /// <summary>
        /// 根据错误类型判断做了多少条是对的。
        /// </summary>
        /// <param name="ErrorType"></param>
        /// <returns></returns>
        public static string GetErrorType(string ErrorType)
        {
            string Type = "";
            // Only one trailing comma is removed. "1,2," becomes "1,2", but "1,2,," still ends
            // with a comma and matches no case. A null argument throws here.
            if (ErrorType.EndsWith(","))
            {
                ErrorType = ErrorType.Substring(0, ErrorType.Length - 1);
            }
            // Matching is on the exact text, so codes must be in ascending order with no spaces.
            // "2,1" or "1, 2" fall through and leave Type empty.
            switch (ErrorType)
            {
                case "1,2,3,4":
                    Type = "10";
                    break;
                case "1,2,3":
                    Type = "11";
                    break;
                case "1,2":
                    Type = "14";
                    break;
                case "1":
                    Type = "5";
                    break;
                case "1,3,4":
                    Type = "1";
                    break;
                case "1,3":
                    Type = "2";
                    break;
                case "1,4":
                    Type = "4";
                    break;
                case "2,3,4":
                    Type = "12";
                    break;
                case "2,3":
                    Type = "15";
                    break;
                case "2,4":
                    Type = "16";
                    break;
                case "2":
                    Type = "17";
                    break;
                case "3,4":
                    Type = "3";
                    break;
                case "3":
                    Type = "6";
                    break;
                case "4":
                    Type = "7";
                    break;
                case "18":
                    Type = "18";
                    break;
                case "1,2,4":
                    Type = "13";
                    break;
            }
            // The part after the tilde counts items whether or not a case matched. "1,3," gives
            // "2~2", "5" gives "~1", and an empty string also counts as one item.
            return Type + "~" + ErrorType.Split(',').Length;
        }
        /// <summary>
        /// 格式化小数位数
        /// </summary>
        /// <param name="Value"></param>
        /// <param name="XiaoShuCount"></param>
        /// <returns></returns>
        public static string FormatXiaoShuCount(object Value, int XiaoShuCount)
        {
            string StrValue = Value.ToString();
            // Only decimals are pre-formatted with a pattern such as "0.00", which keeps trailing
            // zeros, so 2.3m with 2 places gives "2.30". A null Value throws on ToString above.
            if (Value is decimal)
            {
                if (XiaoShuCount > 0)
                {
                    string XiaoShuStr = "0.";
                    for (int i = 0; i < XiaoShuCount; i++)
                    {
                        XiaoShuStr = XiaoShuStr + "0";
                    }
                    StrValue = ((decimal)Value).ToString(XiaoShuStr);
                }
            }
            if (StrValue == "")
            {
                return "";
            }
            // Rounding is half away from zero and never adds places. A double 1.006 with 2 places
            // gives "1.01", but a double 1.5 stays "1.5". Non-numeric text throws in
            // Convert.ToDecimal.
            if (StrValue.IndexOf('.') != -1 || XiaoShuCount == 0)
            {
                StrValue = Convert.ToString(Math.Round(Convert.ToDecimal(StrValue), XiaoShuCount, MidpointRounding.AwayFromZero));
            }
            else
            {
                if (StrValue != "")
                {
                    // Text without a point is padded instead, so "3" with 2 places becomes "3.00".
                    StrValue = StrValue + ".";
                    for (int i = 0; i < XiaoShuCount; i++)
                    {
                        StrValue = StrValue + "0";
                    }
                }
                else
                {
                    StrValue = StrValue + "0.";
                    for (int i = 0; i < XiaoShuCount; i++)
                    {
                        StrValue = StrValue + "0";
                    }
                }
            }
            
            return StrValue;
        }
        /// <summary>
        /// 格式化特殊字符串清空所有换行回车空格字符，并将全角的符号改为半角
        /// </summary>
        /// <param name="StrValue"></param>
        /// <returns></returns>
        public static string FormatSpecialStr(string StrValue)
        {
            if (!string.IsNullOrEmpty(StrValue))
            {
                // Tabs, line breaks and half-width spaces are dropped. Half-width comma, period,
                // question mark and brackets become full-width, while the full-width colon becomes
                // half-width. For example, "1.5 m" becomes "1。5m".
                return StrValue.Replace("\t", "").Replace("\r", "").Replace("\n", "").Replace(",", "，").Replace(".", "。").Replace("：", ":").Replace("?", "？").Replace("(", "（").Replace(")", "）").Replace(" ", "").Trim();
            }
            return "";
        }

        /// <summary>
        /// 判断对象不是空值并且不为空
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsNotDBNullOrEmpty(object value)
        {
            // Whitespace-only text such as " " returns true.
            return value != null && !Convert.IsDBNull(value) && !string.IsNullOrEmpty(value.ToString());
        }

        /// <summary>
        /// 将数量的，科学计数法转为数量计数法
        /// </summary>
        /// <param name="StrValue"></param>
        /// <returns></returns>
        public static string GetQuantity(string StrValue)
        {
            double value=0;
            // Parsing uses the current culture, so "1.5E+3" returns "1500". Unparseable text,
            // including null, comes back unchanged.
            if (double.TryParse(StrValue, out value))
            {
                return value.ToString();
            }
            return StrValue;
        }
    }
}
