/*
 * Turns notification codes into descriptive text through two static lookup tables: one keyed by
 * letter codes for whole-file outcomes, the other keyed by four-digit codes for record-level
 * errors. Each table class builds its dictionary on the first lookup with a non-blank key and
 * keeps it for the rest of the process. Its public TryGetValue is the only way in, and it returns
 * null for blank or unknown keys instead of throwing. Both tables hold FatcaNotifyCodeItem values
 * with a brief text, a full text and a corrective action. FieldErrorItem is a separate five-string
 * holder that neither table uses.
 */
using System;
using System.Collections.Generic;

namespace RENBERIO.Fatca.Dictionaries
{
    /// <summary>
    /// One value of a lookup table. Each instance is created once, when its table is first built,
    /// and the same object is then handed to every caller that asks for that code.
    /// </summary>
    public class FatcaNotifyCodeItem
    {
        /// <summary>
        /// Headline text. For the test, paper and transport entries at the end of the file-level
        /// table, this is the only real text; the other two fields hold a single space.
        /// </summary>
        public string BriefDescription { get; set; }

        public string FullDescription { get; set; }

        /// <summary>
        /// For several entries this is a single space rather than empty. String.IsNullOrEmpty
        /// treats it as present, while String.IsNullOrWhiteSpace treats it as blank.
        /// </summary>
        public string CorrectiveAction { get; set; }

        /// <summary>
        /// Stores the three strings exactly as given, with no checks, so null arguments stay null.
        /// </summary>
        public FatcaNotifyCodeItem(string briefDescription, string fullDescription, string correctiveAction)
        {
            BriefDescription = briefDescription;
            FullDescription = fullDescription;
            CorrectiveAction = correctiveAction;
        }
    }

    /// <summary>
    /// Static lookup for file-level notification codes. No member uses instance state, so callers
    /// go through the static TryGetValue.
    /// </summary>
    public class FatcaNotifyCodeDictionary
    {
        /// <summary>
        /// Null until the first lookup with a non-blank key. From then on it holds the same
        /// dictionary, so later lookups do no allocation.
        /// </summary>
        private static Dictionary<string, FatcaNotifyCodeItem> _instance = null;

        /// <summary>
        /// Protected, so code outside the class and its subclasses cannot create an instance with
        /// new.
        /// </summary>
        protected FatcaNotifyCodeDictionary() { }

        /// <summary>
        /// Private, so TryGetValue is the only reader. Reading it builds the table the first time.
        /// </summary>
        private static Dictionary<string, FatcaNotifyCodeItem> Instance
        {
            get
            {
                if (_instance == null)
                {
                    // The collection initializer calls Add for each pair. A key listed twice would
                    // therefore throw ArgumentException here, leave _instance null and throw again
                    // on every later lookup. Keys use the default ordinal, case-sensitive
                    // comparer: "NDW" matches, but "ndw" and " NDW" do not.
                    _instance = new Dictionary<string, FatcaNotifyCodeItem>
                    {
                        { "NDW"	, new FatcaNotifyCodeItem("Ошибка загрузки файла в IRS", "Сбой в работе системы связи IDES-IRS", "Через семь дней повторить отправку файла") },
                        { "NDC"	, new FatcaNotifyCodeItem("Ошибка расшифрования файла", "IRS не может расшифровать файл", "Проверить размерность AES ключа шифрования  и актуальность открытого ключа IRS") },
                        { "NDP"	, new FatcaNotifyCodeItem("Ошибка распаковки архива пакета", "IRS не может распаковать архив, или в пакете нет архивированного ключа", "Использовать поддерживаемые IRS архиваторы, проверить правильность формирования архива пакета") },
                        { "NSC"	, new FatcaNotifyCodeItem("Ошибка проверки электронной подписи", "IRS не может проверить электронную подпись", "Проверить формат электронной подписи (envelope), действительность сертификатов") },
                        { "NTD"	, new FatcaNotifyCodeItem("В файле пакета обнаружена угроза безопасности", "IRS обнаружила в пакете посторонние объекты с потенциальной угрозой безопасности", "Исключить из пакета лишние объекты и повторить отправку файла") },
                        { "NVS"	, new FatcaNotifyCodeItem("В файле пакета обнаружен вирус", "IRS обнаружила в пакете внедренный компьютерный вирус", "Пересобрать файл пакета, просканировав его антивирусным ПО, и повторить отправку") },
                        { "NSV"	, new FatcaNotifyCodeItem("Ошибка проверки файла пакета на соответствие XML-схеме", "Одна или более ошибок обнаружены при проверке на соответствие XML-схеме", "Перепроверить элементы исходного файла отчета на соответствие текущей версии FATCA XML Schema") },
                        { "NMR"	, new FatcaNotifyCodeItem("Неправильно заполнено поле MessageRefId", "Ошибка при заполнении уникального идентификатора файла отчета", "Откорректировать файл, включив уникальную строку из разрешенных буквенно-цифровых символов  длинной от 1 до 200") },
                        { "NDM"	, new FatcaNotifyCodeItem("Нарушена уникальность поля MessageRefId", "Значение поля совпадает с аналогичным из другого файла отчета", "Откорректировать файл, включив уникальную строку из разрешенных буквенно-цифровых символов  длинной от 1 до 200") },
                        { "NDR"	, new FatcaNotifyCodeItem("Ошибка заполнения записей с полем DocRefId", "Не заполнены записи с полем DocRefId. Поле не может быть пустым или содержать более 200 символов", "Откорректировать файл, включив уникальную строку из разрешенных буквенно-цифровых символов  длинной от 1 до 200") },
                        { "NIM"	, new FatcaNotifyCodeItem("Предварительная проверка пройдена", "При форматном контроле ошибок не обнаружено", "Действия не требуются") },
                        { "NVF"	, new FatcaNotifyCodeItem("Предварительная проверка пройдена", "Форматный контроль пройден, но возможны ошибки в записях, на которые указывает FieldErrorGrp", "Идентифицировать ошибки по 4-х значному коду 8ххх, исправить их и отправить уточняющий отчет") },
                        { "NKS"	, new FatcaNotifyCodeItem("Некорректный размер AES-ключа шифрования", "Возможно использован режим шифрования ECB вместо CBC", "Используйте режим шифрования CBC, проверьте правильность формирования сеансового ключа") },
		                { "NTP"	, new FatcaNotifyCodeItem("Test Data Found in FATCA Report Submission Notification (N4.4)", " ", " ") },
		                { "NPT"	, new FatcaNotifyCodeItem("FATCA Report Submission Found in FATCA Test Environment Notification (N4.5)", " ", " ") },
		                { "NPP"	, new FatcaNotifyCodeItem("Paper Pooled Report Error Notification (N12)", " ", " ") },
		                { "NPA"	, new FatcaNotifyCodeItem("Paper Account Report Error Notification (N13)", " ", " ") },
		                { "NPN"	, new FatcaNotifyCodeItem("Paper NIL Report Error Notification (N15)", " ", " ") },
		                { "NCF"	, new FatcaNotifyCodeItem("Certificate Failure Notification: Sender certificate is invalid when downloading the transmission file", " ", " ") },
		                { "NDF"	, new FatcaNotifyCodeItem("Failed Decoding Notification: Unable to decode incoming transmission file if the file is specified as Base64", " ", " ") },
                        { "NIF"	, new FatcaNotifyCodeItem("Invalid File Format Notification: Actual incoming transmission file type does not match FileFormatCd Type specified in the metadata", " ", " ") }
                    };
                }

                // After the first build this returns the cached dictionary directly.
                return _instance;
            }
        }
        /// <summary>
        /// Returns the shared item for a code, or null when the key is null, empty, whitespace only
        /// or not in the table. A missing key does not cause an exception. Example: "NIM" returns
        /// the entry whose action text says no action is needed, while "NIX" returns null.
        /// </summary>
        public static FatcaNotifyCodeItem TryGetValue(string key) 
        {
            // Checked before Instance is touched, so a blank key neither builds the table nor
            // reaches Dictionary.TryGetValue, which throws ArgumentNullException on a null key.
            if (String.IsNullOrWhiteSpace(key))
            {
                return null;
            }
            FatcaNotifyCodeItem item = null;
            // On a miss the out variable is set to null. The explicit return below gives the same
            // result.
            if (!Instance.TryGetValue(key, out item))
            {
                // не нашли, возможно есть ошибка, вернем NULL
                return null;
            }
            // A hit returns the object stored in the table, not a copy. Setting its properties
            // changes what every later lookup of that code returns.
            return item;
        }

    }




    #region Таблица типовых ошибок записей файла уведомления V2.0

    /// <summary>
    /// Uses the same pattern as FatcaNotifyCodeDictionary, with its own table keyed by four-digit
    /// strings. The file-level entry NVF tells the reader to look up codes of this 8xxx form.
    /// </summary>
    public class FatcaRecordLevelError
    {
        /// <summary>
        /// Kept apart from the file-level cache. Each table is built on its own first lookup, so
        /// using one never builds the other.
        /// </summary>
        private static Dictionary<string, FatcaNotifyCodeItem> _instance = null;

        /// <summary>
        /// Protected for the same reason as in the file-level class: the class is reached only
        /// through its static lookup.
        /// </summary>
        protected FatcaRecordLevelError() { }

        private static Dictionary<string, FatcaNotifyCodeItem> Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Keys are four-character strings, so a caller holding the code as a number
                    // must format it as text first: 8001 becomes "8001". A key of "08001" or "8001
                    // " returns null. As in the file-level table, a repeated key would make every
                    // lookup throw.
                    _instance = new Dictionary<string, FatcaNotifyCodeItem>
                    {
                        { "8001"	, new FatcaNotifyCodeItem("Ошибка сводного отчета", "Одна или более ошибок обнаружена в обозначенной записи сводного отчета по счетам", "Устраните ошибки и повторно представьте отчет") },
                        { "8002"	, new FatcaNotifyCodeItem("Дублированная запись сводного отчета", "Задублированы значения MessageRefId и DocRefId в записи сводного отчета", "Необходимо проанализировать дублированную запись, и повторно представить ее с уникальным идентификатором") },
                        { "8003"	, new FatcaNotifyCodeItem("Ошибка в исправленном сводном отчете по счетам", "Одна или более ошибок обнаружена в обозначенной записи, присланного, исправленного сводного отчета по счетам", "Устраните ошибки и вновь представьте отчет") },
                        { "8004"	, new FatcaNotifyCodeItem("Сводный отчет по счетам с корректируемыми записями не соответствует первоначальному ", "В представленном скорректированном сводном отчете по счетам значения полей CorrMessageRefID и CorrDocRefID не соответствуют значениям в полученном ранее отчете", "В представленном файле проанализировать поля CorrMessageRefID и CorrDocRefID, чтобы определить необходимость повторного направления значений CorrMessageRefID и CorrDocRefID, соответствующих первоначальной записи с ошибками") },
                        { "8005"	, new FatcaNotifyCodeItem("Сводный отчет по счетам, содержащий аннулированные записи, не соответствует первоначальному", "В представленном сводном отчете по счетам с аннулированными записями значения полей CorrMessageRefID и CorrDocRefID не соответствуют значениям в полученном ранее отчете", "В представленном файле проанализировать поля CorrMessageRefID и CorrDocRefID, чтобы определить необходимость повторного направления значений CorrMessageRefID и CorrDocRefID, соответствующих записям в полученном ранее отчете") },
                        { "8006"	, new FatcaNotifyCodeItem("Сводный отчет по счетам, содержащий измененные записи, не соответствует первоначальному", "В представленном сводном отчете по счетам с измененными записями значения полей CorrMessageRefID и CorrDocRefID не соответствуют значениям в полученном ранее отчете", "В представленном файле проанализировать поля CorrMessageRefID и CorrDocRefID, чтобы определить необходимость повторного направления значений CorrMessageRefID и CorrDocRefID, соответствующих записям в полученном ранее отчете") },
                        { "8007"	, new FatcaNotifyCodeItem("Ошибка в отчете по счетам", "Одна или более ошибок обнаружена в обозначенной записи отчета по счетам", "Устраните ошибки и повторно представьте отчет") },
                        { "8008"	, new FatcaNotifyCodeItem("Дублированная запись отчета по счетам", "Задублированы значения MessageRefId и DocRefId в записи отчета по счетам", "Необходимо проанализировать дублированную запись, и повторно представить ее с уникальным идентификатором") },
                        { "8009"	, new FatcaNotifyCodeItem("Ошибка в исправленном отчете по счетам", "Одна или более ошибок обнаружена в обозначенной записи, присланного, исправленного отчета по счетам", "Устраните ошибки и вновь представьте отчет") },
                        { "8010"	, new FatcaNotifyCodeItem("Скорректированный отчет по счетам не соответствует первоначальному", "В представленном скорректированном отчете по счетам значения полей CorrMessageRefID и CorrDocRefID не соответствуют значениям в полученном ранее отчете", "В представленном файле проанализировать поля CorrMessageRefID и CorrDocRefID, чтобы определить необходимость повторного направления значений CorrMessageRefID и CorrDocRefID, соответствующих первоначальной записи с ошибками") },
                        { "8011"	, new FatcaNotifyCodeItem("Отчет по счетам, содержащий аннулированные записи, не соответствует первоначальному", "В представленном отчете по счетам с аннулированными записями значения полей CorrMessageRefID и CorrDocRefID не соответствуют значениям в полученном ранее отчете", "В представленном файле проанализировать поля CorrMessageRefID и CorrDocRefID, чтобы определить необходимость повторного направления значений CorrMessageRefID и CorrDocRefID, соответствующих записям в полученном ранее отчете") },
                        { "8012"	, new FatcaNotifyCodeItem("Отчет по счетам, содержащий измененные записи, не соответствует первоначальному", "В представленном отчете по счетам с измененными записями значения полей CorrMessageRefID и CorrDocRefID не соответствуют значениям в полученном ранее отчете", "В представленном файле проанализировать поля CorrMessageRefID и CorrDocRefID, чтобы определить необходимость повторного направления значений CorrMessageRefID и CorrDocRefID, соответствующих записям в полученном ранее отчете") },
                        { "8013" , new FatcaNotifyCodeItem("Ошибка в представлении нулевого отчета", "В нулевом отчете обнаружено одна или более ошибок уровня полей", "Исправьте обозначенные в записи ошибки уровня полей и отправьте исправленный нулевой отчет") },
                        { "8014"	, new FatcaNotifyCodeItem("Дублированная запись нулевого отчета", "Обнаружены дублирующие значения MessageRefId и DocRefId в записи нулевого отчета", "Исследуйте дублированную запись ранее отправленного нулевого отчета; никаких последующих действий не требуется, если ранее была получена запись нулевого отчета без ошибок") },
                        { "8015"	, new FatcaNotifyCodeItem("Ошибка при исправлении нулевого отчета", "Одна или более ошибок обнаружена в обозначенной записи нулевого отчета, являющейся исправлением полученной ранее записи нулевого отчета", "Для исправления ошибочной записи нулевого отчета отправителю следует обратиться к сообщению об ошибочной записи первоначального отчета (код ошибки 8013), и повторно отправить исправленную запись.") },
                        { "8016"	, new FatcaNotifyCodeItem("Исправленный нулевой отчет не соответствует первоначальному", "В исправленном нулевом отчете значения полей CorrMessageRefID и CorrDocRefID не соответствуют значениям в полученном ранее отчете", "Проанализируйте поля CorrMessageRefID и CorrDocRefID, чтобы определить необходимость повторного направления значений CorrMessageRefID и CorrDocRefID, соответствующих записям нулевого отчета") },
                        { "8017"	, new FatcaNotifyCodeItem("Нулевой отчет, содержащий аннулированные записи, не соответствует первоначальному", "В аннулированном нулевом отчете значения полей CorrMessageRefID и CorrDocRefID не соответствуют значениям в полученном ранее отчете", "Проанализируйте поля CorrMessageRefID и CorrDocRefID, чтобы определить необходимость повторного направления значений CorrMessageRefID и CorrDocRefID, соответствующих ранее отправленному файлу") },
                        { "8018"	, new FatcaNotifyCodeItem("Уточненный нулевой отчет не соответствует первоначальному", "В уточняемом нулевом отчете значения полей CorrMessageRefID и CorrDocRefID не соответствуют значениям в полученном ранее отчете", "Проанализируйте поля CorrMessageRefID и CorrDocRefID, чтобы определить необходимость повторного направления значений CorrMessageRefID и CorrDocRefID, соответствующих ранее отправленному файлу") },
                        { "8019"	, new FatcaNotifyCodeItem("Неопределенный отчет", "Отчет не содержит записей по счетам, не является сводным отчетом, но при этом не указан как нулевой", "Если отправитель намеревался предоставить нулевой отчет, то необходимо предоставить новый файл с новыми уникальными MessageRefID и DocRefID и оформить его как нулевой отчет в соответствии с XML-схемой FATCA версии 2.0. Иначе необходимо предоставить новый файл с новыми уникальными MessageRefID и DocRefID, который содержит информацию по счетам или является сводным отчетом") },
                        { "8020"	, new FatcaNotifyCodeItem("Дублирующийся DocRefID", "DocRefID, указанный в записи, не является уникальным среди всех документов всех отправителей", "Не пытайтесь исправить или удалить запись, поскольку запись не была обработана. Необходимо повторно отправить запись в новом файле, указав корректный уникальный DocRefID.") },
                        { "8021"	, new FatcaNotifyCodeItem("Некорректный DocRefID", "Запись содержит один или несколько DocRefID, которые не соответствуют требованиям форматирования, указанным в XML-схеме FATCA", "Не пытайтесь исправить или удалить запись, поскольку запись не была обработана. Необходимо повторно отправить запись в новом файле, указав корректный уникальный DocRefID в соответствии с XML-схемой FATCA.") }
                    };
                }

                // Returns the cached table once it exists.
                return _instance;
            }
        }

        /// <summary>
        /// Follows the same rule as the file-level lookup: null for a blank or unknown key, the
        /// shared item otherwise. For example, "8013" returns the nil-report field error entry, and
        /// "8022" returns null because the table stops at "8021".
        /// </summary>
        public static FatcaNotifyCodeItem TryGetValue(string key)
        {
            // Returns before the table is built or queried, which also keeps a null key away from
            // Dictionary.TryGetValue.
            if (String.IsNullOrWhiteSpace(key))
            {
                return null;
            }
            FatcaNotifyCodeItem item = null;
            // A miss leaves item null. The branch returns null explicitly rather than relying on
            // that.
            if (!Instance.TryGetValue(key, out item))
            {
                // не нашли, возможно есть ошибка, вернем NULL
                return null;
            }
            // The same object sits in the table, so changes made by a caller are seen by later
            // lookups.
            return item;
        }
    }

    /// <summary>
    /// Plain holder for five strings describing a field-level error. It is separate from
    /// FatcaNotifyCodeItem, and neither dictionary above stores it.
    /// </summary>
    public class FieldErrorItem
    {
        public string ErrorTxtEn { get; set; }

        public string ErrorTxtRu { get; set; }

        public string ReportPart { get; set; }

        public string FieldPath { get; set; }


        public string Description { get; set; }


        /// <summary>
        /// Copies all five arguments in order with no validation. Because every parameter is a
        /// string, passing positional arguments in the wrong order compiles without error and
        /// silently puts text in the wrong property.
        /// </summary>
        public FieldErrorItem(string errorTxtEn, string errorTxtRu, string reportPart, string fieldPath, string description)
        {
            ErrorTxtEn = errorTxtEn;
            ErrorTxtRu = errorTxtRu;

            ReportPart = reportPart;
            FieldPath = fieldPath;
            Description = description;
        }
    }


    #endregion

}
