/*
 * Reports every key-down message that WinForms sends to this program's windows as a KeyEvent
 * carrying the virtual-key code. Hook registers the object as an application-wide message filter
 * and UnHook removes it, and m_bHook stops either one from doing so twice. The event runs on the
 * message-loop thread before the focused control gets the key.
 */
using System;
using System.Windows.Forms;

namespace AlreNix
{
    /// <summary>
    /// キー入力イベントの引数
    /// </summary>
    public class KeyboardHookEventArgs : EventArgs
    {
        public KeyboardHookEventArgs(int keyNo)
        {
            KeyNo = keyNo;
            // Any code converts to Keys, even one with no named member.
            Key = (Keys)keyNo;
        }

        /// <summary>仮想キーコード</summary>
        public int KeyNo { get; private set; }
        public Keys Key { get; private set; }
    }

    public delegate void KeyboardHookEventHandler(KeyboardHookEventArgs e);

    /// <summary>
    /// キーボード入力の監視（バーコードリーダーはキーボードとして入力する）
    /// Win32のフックはMono/X11に無いため、アプリケーションのメッセージフィルタで
    /// 本プログラムの画面へのWM_KEYDOWNを受け取る。キーはそのまま画面へ渡す。
    /// </summary>
    public class KeyboardHook : IMessageFilter
    {
        private const int WM_KEYDOWN = 0x100;
        private const int WM_SYSKEYDOWN = 0x104;
        private bool m_bHook = false;

        public event KeyboardHookEventHandler KeyEvent;

        public void Hook()
        {
            if (!m_bHook)
            {
                Application.AddMessageFilter(this);
                m_bHook = true;
            }
        }

        public void UnHook()
        {
            if (m_bHook)
            {
                Application.RemoveMessageFilter(this);
                m_bHook = false;
            }
        }

        public bool PreFilterMessage(ref Message m)
        {
            // WM_SYSKEYDOWN is included so that keys pressed with Alt or F10 are reported too;
            // with no subscriber nothing is raised.
            if ((m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN) && KeyEvent != null)
            {
                // WParam is read through ToInt64 so that 64-bit handles do not overflow, and is
                // masked to the low 16 bits.
                KeyEvent(new KeyboardHookEventArgs((int)m.WParam.ToInt64() & 0xFFFF));
            }
            return false;
        }
    }
}
