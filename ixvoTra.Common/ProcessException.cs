using System;
using System.Windows.Forms;
using Impact;
using System.Diagnostics;

namespace ixvoTra.Common
{
    public class ProcessException
    {
        #region Static properties
        /// <summary>
        /// WriteEntry succeeds only when this source is registered. Failures are swallowed where it
        /// is used.
        /// </summary>
        public static readonly string EventLogSource = "OutlookAddin";
        #endregion

        #region Static fields
        /// <summary>
        /// Ensures the out-of-memory dialog is shown at most once per process, while the flag and
        /// the event still fire on every call.
        /// </summary>
        private static bool bLockMemoryOutDialog = false;
        private static bool _bMemoryOut;
        #endregion

        #region Public properties
        public static bool bMemoryOut { get { return _bMemoryOut; } }

        #endregion

        #region Public static interface

        /// <summary>
        /// Wraps exception as user-readable message
        /// </summary>
        /// <param name="ex">Exception</param>
        public static void DoProcess(Exception ex)
        {
            // The caption carries the exception's type name.
            DoProcess(ex, "Внутренняя ошибка " + ex.GetType());
        }

        /// <summary>
        /// Reports to four outputs: the event log, the message form, the trace log and a modal box.
        /// Each has its own try, so a failure in one does not stop the others.
        /// </summary>
        public static void DoProcess(Exception exIncoming, string sCaption)
        {
            // Не обрабатывать MemoryOut, OOM-exception обрабатывается отдельно
            if (exIncoming is System.OutOfMemoryException)
            {
                // Out-of-memory errors skip the normal report, since building strings and dialogs
                // may itself fail for lack of memory.
                MemoryOut(exIncoming as System.OutOfMemoryException);
                return;
            }

            string sMessage = GetMessageString(exIncoming);

            try { EventLog.WriteEntry(ProcessException.EventLogSource, sMessage, EventLogEntryType.Error); }
            catch { }
            try { frmMessageLog.AddMessage(sMessage); }
            catch { }
            try { Tracer.LogError(sMessage); }
            catch { }
            try { System.Windows.Forms.MessageBox.Show(sMessage, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
            catch { }
        }

        /// <summary>
        /// Выброс экстренного сообщения о необходимости освободить память
        /// </summary>
        private static void MemoryOut(System.OutOfMemoryException e)
        {
            try
            {
                _bMemoryOut = true;             // Флаг состояния, что с памятью проблемы
                if (!bLockMemoryOutDialog)
                    MessageBox.Show("Приложению не хватает памяти. Оно будет закрыто, если вы не освободите память.", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Set after the dialog closes. A second call that arrives while the box is still
                // open on another thread can show it again.
                bLockMemoryOutDialog = true;    // Защита от многократного входа

                // Уведомить о OOM     
                if (MemOut != null)
                    MemOut();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Биндинг на событие OOM
        /// </summary>
        public static event MemoryOutCallback MemOut;
        /// <summary>
        /// Handlers are raised on the thread that hit the error, inside a catch that swallows all
        /// errors.
        /// </summary>
        public delegate void MemoryOutCallback();

        /// <summary>
        /// Получение сообщения об исключении и его InnerException в виде строки
        /// </summary>
        public static string GetMessageString(Exception exIncoming)
        {

            // Сбор изначального сообщения
            string sMessage = exIncoming.GetType().ToString();

            // Это текущее исключение
            Exception curTail = exIncoming;

            // Длина заголовка - для задавания отступа
            int iHeaderCount = 0;

            // Вложенность
            while (curTail != null)
            {
                // Если это не первое исключение, добавить отступ
                if (!String.IsNullOrEmpty(sMessage))
                    sMessage += "\n";
                // Добавляем сообщение об исключении и StackTrace
                sMessage += curTail.Message + "\nstack trace: \n" + curTail.StackTrace;

                // Создаем отступ заголовка внутреннего исключения, если оно имеется
                string sHeaderIndent = "\nstack trace: \n";
                // Only the header just added is indented: the n-th exception's header gets n-1 tabs.
                for (int i = 0; i < iHeaderCount; i++)
                    sHeaderIndent += "\t";

                // Заменяем заголовки
                sMessage = sMessage.Substring(0, sMessage.LastIndexOf("\nstack trace: \n")) + sHeaderIndent + curTail.StackTrace;

                // Следующее внутреннее исключение
                curTail = curTail.InnerException;
                // Следующий отступ для заголовков внутренних исключений
                iHeaderCount++;
            }

            // The text starts with the outer type name. The non-empty check is therefore always
            // true, and a newline always follows that name.
            return sMessage;
        }

        /// <summary>
        /// Wraps exception as user-readable message
        /// </summary>
        /// <param name="ex">Exception</param>
        public static void DoSilentProcess(Exception ex)
        {
            // Same chain walk as GetMessageString but without indenting, and it never shows a
            // dialog. It can be used where no user interface is allowed.
            string sMessage = ex.GetType().ToString();

            for (Exception curTail = ex; curTail != null; curTail = curTail.InnerException)
            {
                if (!String.IsNullOrEmpty(sMessage))
                    sMessage += "\n";
                sMessage += curTail.Message + "\nstack trace: \n" + curTail.StackTrace;
            }

            try { EventLog.WriteEntry(ProcessException.EventLogSource, sMessage, EventLogEntryType.Error); }
            catch { }
            try { frmMessageLog.AddMessage(sMessage); }
            catch { }
            try { Tracer.LogError(sMessage); }
            catch { }
        }

        #endregion

    }
}
