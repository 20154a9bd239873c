using System;
using ZalbeNex.Common;
using System.Diagnostics;
using System.Windows.Forms;

namespace ZalbeNex.Core.Helpers
{
    using Common;

    public class ExceptionHelper
    {
        public static void HandleException(Exception ex)
        {
            #if DEBUG

                MessageBox.Show(ex.StackTrace);

                if (MessageBox.Show("Возникло исключение " + ex.Message + ". Показать дополнительную информацию об ошибке ?",
                    Application.ProductName,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                {
                    MessageBox.Show(ex.ToString());
                }

            #else
                ExceptionLogger.UnhandledExceptionLogger.Error(ex.ToString());
            #endif
        }

    }
}
