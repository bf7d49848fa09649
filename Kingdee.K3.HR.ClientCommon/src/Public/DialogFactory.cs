/*
 * Shows prompts and confirmations in the WinForms client through a modal MessageDialog, using a
 * shared caption read from resources. The string confirmation overloads fill in the default
 * caption and Yes/No or Yes/No/Cancel buttons, then end in the private ShowMessage helper with a
 * question icon. The TipMessage overloads first choose a message box or the status bar from the
 * static DefaultMessageShowType. Status bar mode raises OnShowMessageInStatus, and only
 * confirmations still open a dialog there. Messages whose HasAdvance is true get a dialog with a
 * details button instead, and because caption and show type are static, every caller in the
 * process shares them.
 */
using System;
using Kingdee.K3.HR.Common.Model;
using System.Windows.Forms;
using Kingdee.K3.HR.Common;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    #region 对话框 / 信息框

    /// <summary>
    /// 信息提示框 工厂
    /// </summary>
    public static class DialogFactory
    {
        /// <summary>
        /// 信息框 抬头
        /// </summary>
        private static string _defaultCaption = ResManager.LoadKDString("云帆提示", "005034000485", SubSystemType.BDS);

        /// <summary>
        /// 信息框 显示方式
        /// </summary>
        private static string _defaultMessageShowType = "0";
        /// <summary>
        /// 信息框显示方式
        /// </summary>
        public static string DefaultMessageShowType
        {
            get { return DialogFactory._defaultMessageShowType; }
            // Only the exact string "1" switches the TipMessage overloads to the status bar; "0",
            // null or any other value keeps the message box. The field is read on each call, so a
            // change applies from the next message on.
            set { DialogFactory._defaultMessageShowType = value; }
        }

        /// <summary>
        /// 重新加载抬头
        /// </summary>
        public static void ReloadDefaultCaption()
        {
            // Re-reads the caption from ResManager so later dialogs use the new text; until this
            // is called the field keeps the value loaded when the class was first initialized.
            DialogFactory._defaultCaption = ResManager.LoadKDString("云帆提示", "005034000485", SubSystemType.BDS);
        }

        #region 确认框，是否

        /// <summary>
        /// 确认框，是否
        /// </summary>
        /// <param name="text">内容</param>
        /// <returns></returns>
        public static DialogResult ShowConfirmMessage(string text)
        {
            // Example: ShowConfirmMessage("Delete?") goes through the caption overload, then the
            // bool overload with false, so the dialog gets Yes and No buttons, the default caption
            // and a question icon.
            return DialogFactory.ShowConfirmMessage(text, _defaultCaption);
        }

        /// <summary>
        /// 确认框，是否
        /// </summary>
        /// <param name="text">内容</param>
        /// <param name="caption">抬头</param>
        /// <returns></returns>
        public static DialogResult ShowConfirmMessage(string text, string caption)
        {
            return DialogFactory.ShowConfirmMessage(text, caption, false);
        }

        /// <summary>
        /// 确认框，是否
        /// </summary>
        /// <param name="text">内容</param>
        /// <param name="isShowCancelButton">是否现实取消按钮</param>
        /// <returns></returns>
        public static DialogResult ShowConfirmMessage(string text, bool isShowCancelButton)
        {
            return DialogFactory.ShowConfirmMessage(text, _defaultCaption, isShowCancelButton);
        }
        /// <summary>
        /// 确认框，是否
        /// </summary>
        /// <param name="text">内容</param>
        /// <param name="isShowCancelButton">是否现实取消按钮</param>
        /// <param name="caption">抬头</param>
        /// <returns></returns>
        public static DialogResult ShowConfirmMessage(string text,string caption, bool isShowCancelButton)
        {
            if (isShowCancelButton)
            {
                // With a cancel button the caller must also handle DialogResult.Cancel besides Yes
                // and No.
                return DialogFactory.ShowConfirmMessage(text, caption, MessageBoxButtons.YesNoCancel);;
            }
            else
            {
                return DialogFactory.ShowConfirmMessage(text, caption, MessageBoxButtons.YesNo);
            }
        }
        /// <summary>
        /// 确认框，是否
        /// </summary>
        /// <param name="text">内容</param>
        /// <param name="caption">抬头</param>
        /// <param name="buttons">按钮</param>
        /// <returns></returns>
        public static DialogResult ShowConfirmMessage(string text, string caption, MessageBoxButtons buttons)
        {

            // Every string-based confirmation ends here, and the icon is fixed to Question
            // whatever buttons are passed.
            return DialogFactory.ShowMessage(text, caption, buttons, MessageBoxIcon.Question);

        }

   
        /// <summary>
        /// 确认框，是否
        /// </summary>
        /// <param name="message">消息</param>
        /// <returns></returns>
        public static DialogResult ShowConfirmMessage(TipMessage message)
        {
            TipMessageShowType type = TipMessageShowType.MessageBox;
            // Same rule as in ShowMessage(TipMessage): only "1" selects the status bar.
            if (_defaultMessageShowType == "1")
            {
                type = TipMessageShowType.StatusBar;
            }

            return ShowConfirmMessage(message, type);
        }

        /// <summary>
        /// 确认框，是否
        /// </summary>
        /// <param name="message">消息</param>
        /// <param name="type">显示方式</param>
        /// <returns></returns>
        public static DialogResult ShowConfirmMessage(TipMessage message, TipMessageShowType type)
        {
            DialogResult ret = DialogResult.None;

            // In status bar mode the message is shown in the status bar too, and the question is
            // still asked in a dialog: a confirmation needs an answer.
            if (type ==  TipMessageShowType.StatusBar)
            {
                // With no subscriber the status bar step is skipped without notice, and the dialog
                // below still appears.
                if (OnShowMessageInStatus != null)
                {
                    OnShowMessageInStatus(message);
                }
                // The nested call passes MessageBox, so it recurses exactly once and cannot loop.
                ret = ShowConfirmMessage(message, TipMessageShowType.MessageBox);//确认框须有回答，仍弹出询问
            }
            else
            {
                // With details the user gets a Yes/No dialog with a details button; without them a
                // plain Yes/No box, here with the information icon rather than the question icon
                // used by the string overloads.
                if (message.HasAdvance)
                {
                    ret = DialogFactory.ShowAdvaceConfirmMessage(message);
                }
                else
                {
                    ret = DialogFactory.ShowMessage(message.Text, _defaultCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                }
            }
            return ret;
        }

        #endregion

        #region 信息提示框

        /// <summary>
        /// 信息提示框
        /// </summary>
        /// <param name="message">消息</param>
        /// <returns></returns>
        public static DialogResult ShowMessage(string message)
        {
            // Only Text is filled in, so the route taken below depends on what TipMessage reports
            // for HasAdvance when just a text is set.
            TipMessage msg = new TipMessage();
            msg.Text = message;

            return DialogFactory.ShowMessage(msg);
        }

        /// <summary>
        /// 信息提示框
        /// </summary>
        /// <param name="message">消息</param>
        /// <returns></returns>
        public static DialogResult ShowMessage(TipMessage message)
        {
            TipMessageShowType type = TipMessageShowType.MessageBox;
            if (_defaultMessageShowType == "1")
            {
                type = TipMessageShowType.StatusBar;
            }
            
            return DialogFactory.ShowMessage(message,type);
        }

        /// <summary>
        /// 状态栏显示事件
        /// </summary>
        public static event ShowMessageInStatusHandler OnShowMessageInStatus;

        /// <summary>
        /// 信息提示框
        /// </summary>
        /// <param name="message">消息</param>
        /// <param name="type">显示方式</param>
        /// <returns></returns>
        public static DialogResult ShowMessage(TipMessage message, TipMessageShowType type)
        {
            // In status bar mode no dialog is shown and None is returned; when no handler is
            // subscribed the message is then not displayed anywhere.
            DialogResult ret = DialogResult.None;

            if (type == TipMessageShowType.StatusBar)
            {
                if (OnShowMessageInStatus != null)
                {
                    OnShowMessageInStatus(message);
                }
            }
            else
            {
                if (message.HasAdvance)
                {
                    ret = DialogFactory.ShowAdvanceMessage(message);
                }
                else
                {
                    ret = DialogFactory.ShowMessage(message.Text, _defaultCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }  
            }
           
            return ret;
        }
        /// <summary>
        /// 显示带详细信息的消息
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private static DialogResult ShowAdvanceMessage(TipMessage message)
        {
            DialogResult ret = DialogResult.None;
            // The using block disposes the dialog once ShowDialog returns, so each call builds a
            // fresh dialog.
            using (MessageDialog dialog = new MessageDialog())
            {
                dialog.Caption = _defaultCaption;
                dialog.IconType = MessageBoxIcon.Information;
                dialog.ButtonType = MessageBoxButtons.OK;


                dialog.MessageText = message.Text;
                // The details button is always turned on here, unlike the plain helper, which
                // turns it off.
                dialog.DisplayAdvanceButton = true;
                if (message.HasAdvance)
                {
                    dialog.AdvanceContent = message.Advance;
                }
                else
                {
                    dialog.AdvanceContent = message.Exception.StackTrace;
                }

                // The result of the dialog is passed straight back to the caller.
                ret = dialog.ShowDialog();
            }

            return ret;
        }

        /// <summary>
        /// 显示带详细信息的消息
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private static DialogResult ShowAdvaceConfirmMessage(TipMessage message)
        {
            DialogResult ret = DialogResult.None;
            using (MessageDialog dialog = new MessageDialog())
            {
                dialog.Caption = _defaultCaption;
                dialog.IconType = MessageBoxIcon.Information;
                // Same setup as ShowAdvanceMessage except for Yes/No buttons, so the caller
                // receives the user's answer.
                dialog.ButtonType = MessageBoxButtons.YesNo;


                dialog.MessageText = message.Text;
                dialog.DisplayAdvanceButton = true;
                if (message.HasAdvance)
                {
                    dialog.AdvanceContent = message.Advance;
                }
                else
                {
                    dialog.AdvanceContent = message.Exception.StackTrace;
                }

                ret = dialog.ShowDialog();
            }

            return ret;
        }

        #endregion

        /// <summary>
        /// 显示消息框
        /// </summary>
        /// <param name="text">消息内容</param>
        /// <param name="caption">消息抬头</param>
        /// <param name="buttons">消息按钮</param>
        /// <param name="icon">消息图表</param>
        /// <returns></returns>
        private static DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            DialogResult ret = DialogResult.None;

            // Shared by all plain boxes: caption, icon and buttons come from the caller, and the
            // details button is switched off because no detail text is given.
            using (MessageDialog dialog = new MessageDialog())
            {
                dialog.Caption = caption;
                dialog.IconType = icon;
                dialog.ButtonType = buttons;
                dialog.MessageText = text;

                dialog.DisplayAdvanceButton = false;

                ret = dialog.ShowDialog();
            }
            return ret;
        }


    }

    #endregion
}
