/*
 * Two WinForms helpers: one opens a file picker with a given filter and returns the chosen path,
 * the other shows an exception in an error box, adding a short Russian hint before the underlying
 * message for known cryptographic and certificate failures.
 */
using System;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace RENBERIO.Fatca.Helpers {
  public static class ExtensionMethods {
    /// <summary>
    /// Returns the chosen path on OK and an empty string on Cancel or close, so callers should test
    /// for empty rather than null; the filter stays set on the dialog afterwards.
    /// </summary>
    public static string ShowDialogWithFilter(this OpenFileDialog dialog, string filter) {
      dialog.Filter = filter;
      DialogResult result = dialog.ShowDialog();
      if (result == DialogResult.OK) {
        return dialog.FileName;
      }

      return String.Empty;
    }

    public static void DisplayException(this Exception ex, string messageBoxTitle, string prefix = "") {

      // Text matching uses the innermost exception's message, while the type tests below use the
      // outer exception, so a CryptographicException wrapped in another type gets no hint.
      string baseMessage = ex.GetBaseException().Message;
      string exceptionMessage = String.Empty;

      // Each branch checks both English and Russian wordings, since framework messages are
      // localized.
      if (ex is CryptographicException) {

        // Unlike the later checks this one is case-sensitive, so "Password" with a capital letter
        // falls through to the other branches.
        if (baseMessage.Contains("password") || baseMessage.Contains("пароль")) {
          exceptionMessage = "Ошибка криптопровайдера: неверный пароль для сертификата.";
        }

        else if (baseMessage.ToLower().Contains("недостаточно памяти для обработки команды")
          || baseMessage.ToLower().Contains("not enough storage is available to process this command")) {
          exceptionMessage = "Ошибка криптопровайдера: проверьте правильность используемого сертификата.";
        }

        else if (baseMessage.ToLower().Contains("плохие данные") || baseMessage.ToLower().Contains("bad data")) {
          exceptionMessage = "Ошибка криптопровайдера: проверьте правильность используемого сертификата.";
        }

        else if (baseMessage.ToLower().Contains("вектор инициализации") || baseMessage.ToLower().Contains("initialization vector")) {
          exceptionMessage = "Ошибка криптопровайдера: данный режим шифрования не поддерживается.";
        }

        else if (baseMessage.ToLower().Contains("указанный ключ имеет недопустимый размер для этого алгоритма")
          || baseMessage.ToLower().Contains("specified key is not a valid size for this algorithm")) {
          exceptionMessage = "Ошибка криптопровайдера: данный режим шифрования не поддерживается.";
        }

        else if (baseMessage.ToLower().Contains("ключ подписи не загружен") || baseMessage.ToLower().Contains("signing key is not loaded")) {
          exceptionMessage = "Ошибка криптопровайдера: убедитесь, что для подписания выбран сертификат с алгоритмом подписи RSA.";
        }

        else if (baseMessage.ToLower().Contains("неправильный параметр") || baseMessage.ToLower().Contains("parameter is incorrect")) {
          exceptionMessage = "Ошибка криптопровайдера: проверьте правильность используемого сертификата.";
        }

        else exceptionMessage = "Ошибка криптопровайдера.";

      }
      else if (ex is NotSupportedException) {
        if (baseMessage.ToLower().Contains("aлгоритм ключа сертификата не поддерживается")
          || baseMessage.ToLower().Contains("the certificate key algorithm is not supported")) {

          exceptionMessage = "Ошибка криптопровайдера: проверьте правильность используемого сертификата.";
        }
      }

      // The original message is always kept: a bad-data error yields the hint, a newline, then the
      // base message; with no hint only the base message is shown.
      if (string.IsNullOrEmpty(exceptionMessage)) exceptionMessage = baseMessage;
      else exceptionMessage += "\n" + baseMessage;

      if (!string.IsNullOrEmpty(prefix)) exceptionMessage = prefix + "\n" + exceptionMessage;

      // The outer exception's stack trace follows after a blank line.
      MessageBox.Show(exceptionMessage + "\n\n" + ex.StackTrace, messageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
  }
}
