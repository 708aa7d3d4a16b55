/*
 * Wraps MessageBox.Show with fixed captions and icons for information, yes/no questions and
 * errors. ShowException trims exception text, and the integer ShowError maps codes to text. Both
 * pass their result to the string ShowError.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace EvreVex.BaseLib
{
    public class ShowMessageBox
    {
        //信息提示框
        public static void ShowInformation(string _msg)
        {
            MessageBox.Show(_msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        //询问提示框
        public static DialogResult ShowQuestion(string _msg)
        {
            return MessageBox.Show(_msg, "请选择", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
        //错误提示框
        public static void ShowError(string _msg)
        {

            MessageBox.Show(_msg, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        //显示异常
        public static void ShowException(string _msg)
        {
            // Trims only when both "--->" and a newline are present. For example, "X ---> Err (c
            // 5): bad value\n..." becomes " Err (c 5): bad value". The parenthesised part is then
            // removed, and since the text is over 20 characters, "\n\n" is inserted after the
            // colon.
            int pDot = _msg.IndexOf("--->");
            int rDot = _msg.IndexOf("\n");
            if (pDot > -1 && rDot > -1)
            {
                pDot = pDot + 4;
                // If the newline comes before the marker, the whole message is kept, but the later
                // steps still run on it.
                if (rDot > pDot) _msg = _msg.Substring(pDot, rDot - pDot);
                pDot = _msg.IndexOf("(");
                rDot = _msg.IndexOf(")", pDot + 1);
                // Removal needs both a "(" and a later ")"; otherwise the text is left as it is.
                if (pDot > -1 && rDot > -1) _msg = _msg.Remove(pDot, rDot - pDot + 1);
                if(_msg.Length >20)
                {
                    pDot= _msg.IndexOf(":");
                    if (pDot > -1)_msg=_msg.Insert(pDot+1,"\n\n");
                }
            }

            ShowError(_msg);
        }
        public static void ShowError(int _msgCode)
        {
            // Only the two listed codes get specific messages; any other code shows the generic
            // one.
            switch (_msgCode)
            {
                case 13213278://记录正在使用中
                    ShowError("记录正在被使用,无法执行当前操作！");
                    break;
                case 42740519://存在重复的关键字
                    ShowError("存在重复的记录,无法执行当前操作！");
                    break;
                default:
                    ShowError("无法执行当前操作！");
                    break;
                 
            }
        }
    }
}
