/*
 * Turns a field error from an IRS notification into Russian. Translate looks the field path up in
 * a fixed table, built once on first use, and returns the report part of that field and the
 * Russian text of the matching English error. The field path and the error text are both matched
 * ignoring case, and the text is matched only among the rows of that field, so a known text under
 * an unknown field yields nothing. Each row pairs one English error text with its Russian text,
 * its report part, its field path and a Russian caption of the field.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBERIO.Fatca.Dictionaries
{
    /// <summary>
    /// Table of the field errors of a FATCA 8966 report that a notification names in FieldErrorGrp:
    /// the field, the part of Form 8966 it belongs to, and the English error text with its Russian
    /// translation.
    /// </summary>
    public class FieldErrorDictionary
    {
        /// <summary>
        /// Captions of the report parts; each row stores one of them, and Translate returns it as
        /// the section. Header and Record name the message header and the record identifiers, not
        /// parts of Form 8966.
        /// </summary>
        private const string PartI = "Часть I. Сведения о подающем отчет лице";
        private const string PartII = "Часть II. Сведения о владельце счета или получателе платежа";
        private const string PartIII = "Часть III. Сведения о владельцах, являющихся определенными лицами США";
        private const string PartIV = "Часть IV. Финансовая информация";
        private const string Header = "Заголовок сообщения (MessageSpec)";
        private const string Record = "Сведения о записи (DocSpec)";

        /// <summary>
        /// Null until Instance is first read; the list then stays for the life of the process.
        /// </summary>
        private static List<FieldErrorItem> _instance = null;

        /// <summary>
        /// Every member is static; the protected constructor keeps other code, except derived
        /// classes, from creating instances.
        /// </summary>
        protected FieldErrorDictionary() { }

        private static List<FieldErrorItem> Instance
        {
            get
            {
                // Built lazily on the first call to Translate, its only reader.
                if (_instance == null)
                {
                    // Each field path appears with a single report part, and no pair of path and
                    // English text repeats, so reordering rows does not change what Translate
                    // returns. Translate does not read the fifth argument, the field caption.
                    _instance = new List<FieldErrorItem>
                    {
                        new FieldErrorItem("TIN is missing", "Не указан идентификационный номер налогоплательщика (TIN)", PartII, "TIN", "TIN владельца счета"),
                        new FieldErrorItem("TIN is invalid", "Идентификационный номер налогоплательщика (TIN) указан неверно", PartII, "TIN", "TIN владельца счета"),
                        new FieldErrorItem("Name is missing", "Не указано имя (наименование)", PartII, "Name", "Имя владельца счета"),
                        new FieldErrorItem("Name is invalid", "Имя (наименование) указано неверно", PartII, "Name", "Имя владельца счета"),
                        new FieldErrorItem("Address is missing", "Не указан адрес", PartII, "Address", "Адрес владельца счета"),
                        new FieldErrorItem("Address is invalid", "Адрес указан неверно", PartII, "Address", "Адрес владельца счета"),
                        new FieldErrorItem("Country code is invalid", "Код страны указан неверно", PartII, "Address/CountryCode", "Код страны в адресе"),
                        new FieldErrorItem("BirthDate is missing", "Не указана дата рождения", PartII, "BirthDate", "Дата рождения"),
                        new FieldErrorItem("BirthDate is invalid", "Дата рождения указана неверно", PartII, "BirthDate", "Дата рождения"),
                        new FieldErrorItem("Substantial owner information is missing", "Не указаны сведения о владельце", PartIII, "SubstantialOwner", "Сведения о владельце"),
                        new FieldErrorItem("AccountNumber is missing", "Не указан номер счета", PartIV, "AccountNumber", "Номер счета"),
                        new FieldErrorItem("AccountNumber is invalid", "Номер счета указан неверно", PartIV, "AccountNumber", "Номер счета"),
                        new FieldErrorItem("AccountBalance is missing", "Не указан остаток на счете", PartIV, "AccountBalance", "Остаток на счете"),
                        new FieldErrorItem("AccountBalance is invalid", "Остаток на счете указан неверно", PartIV, "AccountBalance", "Остаток на счете"),
                        new FieldErrorItem("Currency code is invalid", "Код валюты указан неверно", PartIV, "AccountBalance/currCode", "Код валюты остатка"),
                        new FieldErrorItem("Payment type is invalid", "Вид платежа указан неверно", PartIV, "Payment", "Платежи по счету"),
                        new FieldErrorItem("Payment amount is invalid", "Сумма платежа указана неверно", PartIV, "Payment", "Платежи по счету"),
                        new FieldErrorItem("DocRefId is missing", "Не указан идентификатор записи DocRefId", Record, "DocRefId", "Идентификатор записи"),
                        new FieldErrorItem("DocRefId is invalid", "Идентификатор записи DocRefId указан неверно", Record, "DocRefId", "Идентификатор записи"),
                        new FieldErrorItem("MessageRefId is missing", "Не указан идентификатор сообщения MessageRefId", Header, "MessageRefId", "Идентификатор сообщения"),
                        new FieldErrorItem("MessageRefId is invalid", "Идентификатор сообщения MessageRefId указан неверно", Header, "MessageRefId", "Идентификатор сообщения"),
                        new FieldErrorItem("ReportingPeriod is invalid", "Отчетный период указан неверно", Header, "ReportingPeriod", "Отчетный период"),
                        new FieldErrorItem("ReportingFI Name is missing", "Не указано наименование финансового института", PartI, "ReportingFI/Name", "Наименование финансового института"),
                        new FieldErrorItem("ReportingFI TIN is invalid", "GIIN финансового института указан неверно", PartI, "ReportingFI/TIN", "GIIN финансового института"),
                        new FieldErrorItem("ReportingFI Address is missing", "Не указан адрес финансового института", PartI, "ReportingFI/Address", "Адрес финансового института"),
                        new FieldErrorItem("Sponsor Name is missing", "Не указано наименование поручителя", PartI, "Sponsor/Name", "Наименование поручителя"),
                        new FieldErrorItem("Sponsor TIN is invalid", "GIIN поручителя указан неверно", PartI, "Sponsor/TIN", "GIIN поручителя"),
                        new FieldErrorItem("Sponsor Address is missing", "Не указан адрес поручителя", PartI, "Sponsor/Address", "Адрес поручителя")
                    };
                }

                return _instance;
            }
        }

        /// <summary>
        /// schemaSection gets the report part of the field, errorDescription the Russian text of
        /// the field's error; each stays null where the table has no match.
        /// </summary>
        public static void Translate(string fieldName, string errorText, out string schemaSection, out string errorDescription)
        {
            // Collects every row of the field, since several paths have one row per error: "tin"
            // matches both the TIN is missing and the TIN is invalid rows. A null or unknown field
            // name matches no row, so both outputs end null.
            var fieldItems = Instance.Where(item => String.Equals(item.FieldPath, fieldName, StringComparison.OrdinalIgnoreCase)).ToList();
            // The text is searched only among that field's rows: "TIN is missing" under "Nickname"
            // finds nothing, although the text is in the table.
            var errorItem = fieldItems.FirstOrDefault(item => String.Equals(item.ErrorTxtEn, errorText, StringComparison.OrdinalIgnoreCase));

            // The section comes from the field alone, so it is set even when the text has no row:
            // AccountBalance with an unknown text gives Part IV and a null description.
            schemaSection = fieldItems.Select(item => item.ReportPart).FirstOrDefault();
            errorDescription = errorItem == null ? null : errorItem.ErrorTxtRu;
        }
    }
}
