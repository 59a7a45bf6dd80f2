using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CommonHelpers {
///////////////////////////////////////////////////////////////////////////////////////////////////

/// <summary>Свойства ярлыка.</summary>
///
/// <remarks>Допустимые свойства ярлыка должны присутствовать в перечислении <see cref="LnkProperty"/>
/// и обрабатываться в <see cref="ParsePropertyLine"/> и <see cref="ValueToPropertyLine"/>.</remarks>
internal class LnkProperties {

    private const char LineCommentChar = '#';

    private readonly HLnkConverter _Converter_;

    private readonly LnkVariableProcessor _VariableProcessor_;

    /// <summary>Параметры, передаваемые программе объектом ярлыка при его запуске.</summary>
    public string Arguments {
        get { return (string) _Properties_[LnkProperty.Arguments]; }
        set { _Properties_[LnkProperty.Arguments] = NormalizeStringProperty(value); }
    }

    /// <summary>Описание объекта ярлыка.</summary>
    public string Description {
        get { return (string) _Properties_[LnkProperty.Description]; }
        set { _Properties_[LnkProperty.Description] = NormalizeStringProperty(value); }
    }

    /// <summary>Путь к файлу значка объекта ярлыка.</summary>
    public string IconPath {
        get { return (string) _Properties_[LnkProperty.IconPath]; }
        set { _Properties_[LnkProperty.IconPath] = NormalizeStringProperty(value); }
    }

    /// <summary>Путь к объекту ярлыка.</summary>
    public string Path {
        get { return (string) _Properties_[LnkProperty.Path]; }
        set { _Properties_[LnkProperty.Path] = NormalizeStringProperty(value); }
    }

    /// <summary>Отображаемое имя объекта ярлыка. Используется только при отсутствии <see cref="Path"/>, т.е. когда объект ярлыка - это оболочечный объект.</summary>
    public string DisplayName {
        get { return (string) _Properties_[LnkProperty.DisplayName]; }
        set { _Properties_[LnkProperty.DisplayName] = NormalizeStringProperty(value); }
    }

    /// <summary>Рабочий каталог объекта ярлыка.</summary>
    public string WorkingDirectory {
        get { return (string) _Properties_[LnkProperty.WorkingDirectory]; }
        set { _Properties_[LnkProperty.WorkingDirectory] = NormalizeStringProperty(value); }
    }

    /// <summary>Индекс значка в файле значка объекта ярлыка.</summary>
    public int? IconIndex {
        get { return (int?) _Properties_[LnkProperty.IconIndex]; }
        set { _Properties_[LnkProperty.IconIndex] = HNullable.ToObject(value); }
    }

    /// <summary>Указывает, в каком размере показывать окно при первом его раскрытии при запуске объекта ярлыка.</summary>
    public int? ShowCmd {
        get { return (int?) _Properties_[LnkProperty.ShowCmd]; }
        set { _Properties_[LnkProperty.ShowCmd] = HNullable.ToObject(value); }
    }

    /// <summary>Горячая клавиша объекта ярлыка.</summary>
    public ushort? HotKey {
        get { return (ushort?) _Properties_[LnkProperty.HotKey]; }
        set { _Properties_[LnkProperty.HotKey] = HNullable.ToObject(value); }
    }

    /// <summary>Запускать объект ярлыка с администраторскими привилегиями.</summary>
    public bool RunAsAdministrator {
        get { return (bool?) _Properties_[LnkProperty.RunAsAdministrator] ?? false; }
        set { _Properties_[LnkProperty.RunAsAdministrator] = value; }
    }

    /// <summary>Возвращает значение, определяющее, является ли свойство объекта ярлыка специальным.</summary>
    ///
    /// <param name="value">Значение, которое требуется проверить.</param>
    ///
    /// <returns>Значение, определяющее, является ли свойство объекта ярлыка специальным.</returns>
    public static bool IsSpecialProperty(LnkProperty value) { return HArray.Contains(_SpecialProperties_, value); }

    /// <summary>Возвращает значение, определяющее, является ли свойство объекта ярлыка специальным.</summary>
    ///
    /// <param name="name">Имя свойства, которое требуется проверить.</param>
    ///
    /// <returns>Значение, определяющее, является ли свойство объекта ярлыка специальным.</returns>
    public static bool IsSpecialProperty(string name) { return HString.IsOneOf(true, name, _SpecialPropertyNames_); }

    /// <summary>Загружает свойства, описанные в текстовом файле, разбирая для этого текстовый файл.</summary>
    ///
    /// <param name="filePath">Путь к текстовому файлу свойств ярлыка, из которого следует загрузить свойства.</param>
    /// <param name="converter">Объект-конвертер, предоставляющий данные для создания объекта свойств и для получения обработанных путей файлов при обнаружении ошибки.</param>
    ///
    /// <returns>Загруженные свойства.</returns>
    public static LnkProperties LoadPropertiesFromTextFile(string filePath, HLnkConverter converter) {
        LnkProperties properties = new LnkProperties(converter, converter.Settings.HasTxtFlags ? new LnkVariableProcessor(converter.Settings) : null);
        properties.LoadFromTextFile(filePath);
        return properties;
    }

    /// <summary>Загружает свойства объекта ярлыка из файла ярлыка.</summary>
    ///
    /// <param name="filePath">Путь к файлу ярлыка, из которого следует загрузить свойства для создания объекта свойств.</param>
    /// <param name="converter">Объект-конвертер, предоставляющий данные для создания объекта свойств и для получения обработанных путей файлов при обнаружении ошибки.</param>
    ///
    /// <returns>Загруженные свойства.</returns>
    public static LnkProperties LoadPropertiesFromShellLinkFile(string filePath, HLnkConverter converter) {
        LnkProperties properties = new LnkProperties(converter);
        properties.LoadFromShellLinkFile(filePath);
        return properties;
    }

    /// <summary>Свойства объекта ярлыка.</summary>
    private readonly HSimpleDictionary<LnkProperty, object> _Properties_ = new HSimpleDictionary<LnkProperty, object>();

    /// <summary>Создаёт объект свойств.</summary>
    ///
    /// <param name="converter">Объект-конвертер, предоставляющий данные для создания объекта свойств.</param>
    /// <param name="variableProcessor">Обработчик переменных окружения.</param>
    private LnkProperties(HLnkConverter converter, LnkVariableProcessor variableProcessor = null) {
        _Converter_ = converter;
        _VariableProcessor_ = variableProcessor;
    }

    /// <summary>Создаёт объект, предоставляющий методы работы со свойствами файла ярлыка.</summary>
    /// 
    /// <returns>Созданный объект.</returns>
    /// 
    /// <exception cref="HOperationFailedException">Не удалось создать объект для выполнения операции.
    /// - Свойства ярлыка не поддерживаются для платформы, на которой запущено приложение.</exception>
    private HShellLinkProperties CreateShellLinkProperties() {
        try {
            return new HShellLinkProperties();
        } catch (PlatformNotSupportedException e) {
            throw HOpFailedExceptionCreator.Create(e);
        }
    }

    /// <summary>Возвращает путь файла для выдачи в сообщениях об ошибках.</summary>
    ///
    /// <param name="filePath">Путь файла или каталога.</param>
    ///
    /// <returns>Путь файла, используемый для выдачи в сообщениях.</returns>
    private string GetFilePathForErrorInfo(string filePath) { return _Converter_.GetFilePathForErrorInfo(filePath); }

    /// <summary>Нормализует значение строкового свойства для установки в него.</summary>
    ///
    /// <param name="value">Значение строкового свойства для нормализации.</param>
    ///
    /// <returns>Нормализованное значение строкового свойства.</returns>
    private static string NormalizeStringProperty(string value) {
        return value?
            .Replace(Environment.NewLine, " ")
            .Replace('\n', ' ')
            .Replace('\r', ' ');
    }

    /// <summary>Возвращает тип свойства.</summary>
    ///
    /// <param name="property">Свойство, тип которого требуется получить.</param>
    ///
    /// <returns>Тип свойства.</returns>
    private LnkPropertyType PropertyType(LnkProperty property)
    {
        if (property.IsOneOf(_StringProperties_)) return LnkPropertyType.String;
        else
        if (property.IsOneOf(_IntegerProperties_)) return LnkPropertyType.Integer;
        else
        if (property.IsOneOf(_UShortProperties_)) return LnkPropertyType.UShort;
        else
        if (property.IsOneOf(_FlagProperties_)) return LnkPropertyType.Flag;
        else
        if (property.IsOneOf(_ByteArrayProperties_)) return LnkPropertyType.ByteArray;
        else
        throw HAssertionFailure.DEAD_BRANCH();
    }

    /// <summary>Разбирает строку свойства объекта ярлыка и восстанавливает свойство.</summary>
    ///
    /// <param name="textLine">Строка текста файла свойств объекта ярлыка.</param>
    ///
    /// <returns><see langword="true"/> – строка текста была обработана; <see langword="false"/> – строка текста пустая или содержит комментарий.</returns>
    /// 
    /// <exception cref="HOperationFailedException">Ошибка синтаксиса в строке.</exception>
    private bool ParsePropertyLine(string textLine) {
        if (textLine == null) { return false; }

        int pos = 0;

        // A line that is blank, all white space, or whose first non-blank character is '#' is
        // skipped; a '#' after other text is not a comment and stays part of the name or value.
        if (textLine.SkipWhiteSpaces(ref pos) == textLine.Length || textLine[pos] == LineCommentChar) { return false; }

        int separatorIndex = textLine.IndexOf('=');

        // Only the first '=' splits the line, so a value may itself contain '='. A line with no
        // '=' or one starting with '=' is rejected before any name lookup.
        if (separatorIndex <= 0) { throw new HOperationFailedException(HLnkConverter.Verbose.THE_LINE_IS_NOT_OF_NAME_VALUE_PATTERN); }

        // value_pos is the index of the value's first non-blank character in the whole line, not
        // in lValueString; it is passed to the variable processor so its errors can point into the
        // original line.
        int value_pos = separatorIndex + 1;

        HString.SkipWhiteSpaces(textLine, ref value_pos);

        string lPropertyName = textLine.Substring(0, separatorIndex).Trim();
        // Only trailing white space is trimmed here; leading white space was already skipped by
        // moving value_pos. For "Path =  C:\x  " the value is "C:\x".
        string lValueString  = textLine.Substring(value_pos).TrimEnd();

        if (lPropertyName == "") { throw new HOperationFailedException(HLnkConverter.Verbose.THE_LINE_IS_NOT_OF_NAME_VALUE_PATTERN); }

        LnkPropertyType propertyType;

        // Names match in any letter case; the type groups are checked in order, and each property
        // belongs to exactly one group.
        if (HString.IsOneOf(true, lPropertyName, _StringPropertyNames_)) propertyType = LnkPropertyType.String;
        else
        if (HString.IsOneOf(true, lPropertyName, _IntegerPropertyNames_)) propertyType = LnkPropertyType.Integer;
        else
        if (HString.IsOneOf(true, lPropertyName, _UShortPropertyNames_)) propertyType = LnkPropertyType.UShort;
        else
        if (HString.IsOneOf(true, lPropertyName, _FlagPropertyNames_)) propertyType = LnkPropertyType.Flag;
        else
        if (HString.IsOneOf(true, lPropertyName, _ByteArrayPropertyNames_)) propertyType = LnkPropertyType.ByteArray;
        else
        {
            throw HOpFailedExceptionCreator.Create(HLnkConverter.Verbose.UNKNOWN_SHORTCUT_PROPERTY_0, lPropertyName);
        }

        // Replaces the typed name by its spelling in _PropertyNames_ so error messages and the
        // enum lookup below use the declared name.
        lPropertyName = HString.StrictNormilizeCaseByList(lPropertyName, _PropertyNames_);

        object value;

        try {
            // IDList is recognised as a name but has no text form, so it is reported as
            // unsupported instead of as unknown.
            if (propertyType == LnkPropertyType.ByteArray)
                { throw HOpFailedExceptionCreator.Create(HLnkConverter.Verbose.UNSUPPORTED_SHORTCUT_PROPERTY_0__UNSUPPORTED_TYPE_1, lPropertyName, propertyType); }
            else
            if (lValueString == "" && propertyType != LnkPropertyType.Flag)
                { value = null; }
            else
            switch (propertyType) {
            case LnkPropertyType.String:
                value = lValueString;
                break;

            case LnkPropertyType.Integer:
                value = HInt32.ParseInvariant(lValueString);
                break;

            case LnkPropertyType.UShort:
                // HotKey is read as hexadecimal, optionally with a prefix, matching the hex form
                // written by ValueToPropertyLine.
                value = HHexParser.Parse<ushort>(lValueString, HHexParseOptions.AllowPrefix);
                break;

            case LnkPropertyType.Flag:
                value = HFlagParser.Parse(lValueString);
                break;

            default:
                throw HAssertionFailure.DEAD_BRANCH();
            }
        }
        catch (HParseValueException e) {
            throw HOpFailedExceptionCreator.Create(HLnkConverter.Verbose.CAN_NOT_OBTAIN_VALUE_OF_PROPERTY_0_OF_TYPE_1__2, lPropertyName, propertyType, e.Message);
        }

        // Cannot fail: the name was normalised to one of the declared enum names above.
        LnkProperty property = (LnkProperty) Enum.Parse(typeof(LnkProperty), lPropertyName, true);

        // A repeat is detected only if the earlier value was non-null; a repeated line after an
        // empty value, such as "Path =" then "Path = x", is accepted and overwrites it.
        if (_Properties_[property] != null) throw HOpFailedExceptionCreator.Create(HLnkConverter.Verbose.REPEATING_PROPERTY_0, lPropertyName);

        // Variables are expanded only for non-empty string values and only when a processor was
        // given, that is when the converter settings have text flags. The raw value string is
        // expanded, not the parsed value.
        if (propertyType == LnkPropertyType.String && lValueString != "" && _VariableProcessor_ != null) {
            try {
                value = _VariableProcessor_.ProcessVariables(lValueString, value_pos);
            }
            catch (HOperationFailedException e) {
                throw HOpFailedExceptionCreator.Create(HLnkConverter.Verbose.CAN_NOT_PROCESS_ENVIRONMENT_VARIABLES_FOR_PROPERTY_0__1, lPropertyName, e.Message);
            }
        }

        // Values stored here bypass the public setters, so line breaks are not normalised;
        // ReadLine already removes them.
        _Properties_[property] = value;

        return true;
    }

    /// <summary>Возвращает строку свойства объекта ярлыка для записи в файл.</summary>
    ///
    /// <param name="property">Свойство объекта ярлыка.</param>
    /// <param name="value">Значение свойства.</param>
    ///
    /// <returns>Строка свойства объекта ярлыка для записи в файл.</returns>
    /// 
    /// <exception cref="HOperationFailedException">Тип свойства не поддерживается.</exception>
    private string ValueToPropertyLine(LnkProperty property, [HOptional] object value) {
        // Throws on an enum value that belongs to no type group, so every LnkProperty must be
        // listed in exactly one group array.
        LnkPropertyType propertyType = PropertyType(property);
        string name = HEnum.GetNameOf(property);

        if (propertyType == LnkPropertyType.ByteArray)
            { throw HOpFailedExceptionCreator.Create(HLnkConverter.Verbose.UNSUPPORTED_SHORTCUT_PROPERTY_0__UNSUPPORTED_TYPE_1, name, propertyType); }

        string stringValue;

        if (value != null) {
            switch (propertyType) {
            case LnkPropertyType.String:
                stringValue = (string) value;
                break;

            case LnkPropertyType.Integer:
                stringValue = HInt32.ToNormalString((int) value);
                break;

            case LnkPropertyType.UShort:
                // Written as hexadecimal so that ParsePropertyLine, which reads HotKey with
                // HHexParser, gets it back unchanged.
                stringValue = HUInt16.ToHexString((ushort) value, true);
                break;

            case LnkPropertyType.Flag:
                stringValue = HBool.FormatAsFlag((bool) value);
                break;

            default:
                throw HAssertionFailure.DEAD_BRANCH();
            }
        }
        else {
            switch (propertyType) {
            // An unset flag is written as "0" rather than an empty value, since an empty Flag
            // value is not treated as "not set" on reading.
            case LnkPropertyType.Flag: stringValue = "0"; break;
            default:                   stringValue = "";  break;
            }
        }

        // The enum value is formatted by its name, giving lines such as "IconIndex = 3" that
        // ParsePropertyLine reads back.
        return string.Format("{0} = {1}", property, stringValue);
    }

    /// <summary>Очищает свойства объекта ярлыка.</summary>
    private void Clear() { _Properties_.Clear(); }

    /// <summary>Загружает свойства объекта ярлыка из файла текстового формата.
    /// При наличии обработчика переменных окружения переменные в строковых свойствах разворачиваются.</summary>
    /// 
    /// <param name="filePath">Путь к файлу текстового формата.</param>
    /// 
    /// <exception cref="HOperationFailedException">Не удалось загрузить свойства объекта ярлыка из файла текстового формата.
    /// - Не удалось открыть файл.
    /// - Ошибка чтения файла.
    /// - Ошибка синтаксиса в файле.
    /// - Не удалось закрыть файл.</exception>
    private void LoadFromTextFile(string filePath)
    {
        // Clears earlier values so a duplicate check only sees lines from this file.
        Clear();

        StreamReader reader;

        try {
            // Encoding is detected from a byte order mark; SaveToTextFile writes UTF-8 with one,
            // so the two round-trip.
            reader = new StreamReader(filePath, true);
        }
        catch (Exception e) {
            throw HOpFailedExceptionCreator.Create(HLnkConverter.Verbose.CAN_NOT_OPEN_FILE_0__1, GetFilePathForErrorInfo(filePath), e.Message);
        }

        // Line numbers are 1-based and counted after a successful parse, so in the catch block
        // lineNumber is the line that failed.
        int lineNumber = 1;

        try {
            while (!reader.EndOfStream) {
                ParsePropertyLine(reader.ReadLine());
                lineNumber++;
            }
        }
        catch (Exception e) {
            // I/O errors and syntax errors are wrapped with the file path, syntax errors also with
            // the line; anything else is rethrown as is. The reader is closed in all cases, and a
            // failure while closing is ignored so it cannot hide the first error.
            try {
                if (e is IOException) { throw HOpFailedExceptionCreator.Create(HLnkConverter.Verbose.FILE_READING_ERROR_0__1, GetFilePathForErrorInfo(filePath), e.Message); }
                else
                if (e is HOperationFailedException) { throw HOpFailedExceptionCreator.Create(HLnkConverter.Verbose.SYNTAX_ERROR_IN_FILE_0_LINE_1__2, GetFilePathForErrorInfo(filePath), lineNumber, e.Message); }
                else
                throw;
            }
            finally {
                try { reader.Close(); }
                catch { }
            }
        }

        // Closed separately on success so that a failing close is reported instead of swallowed.
        try {
            reader.Close();
        }
        catch (Exception e) {
            throw HOpFailedExceptionCreator.Create(HLnkConverter.Verbose.CAN_NOT_CLOSE_FILE_0__1, GetFilePathForErrorInfo(filePath), e.Message);
        }
    }

    /// <summary>Сохраняет свойства объекта ярлыка в файле текстового формата.</summary>
    /// 
    /// <param name="filePath">Путь к файлу текстового формата.</param>
    /// 
    /// <exception cref="HOperationFailedException">Не удалось сохранить свойства объекта ярлыка в файле текстового формата.
    /// - Не удалось создать файл.
    /// - Ошибка записи в файл.
    /// - Не удалось закрыть файл.</exception>
    public void SaveToTextFile(string filePath)
    {
        StreamWriter writer;

        try {
            // Overwrites any existing file and writes a UTF-8 byte order mark.
            writer = new StreamWriter(filePath, false, new UTF8Encoding(true));
        }
        catch (Exception e) {
            throw HOpFailedExceptionCreator.Create(HLnkConverter.Verbose.CAN_NOT_CREATE_FILE_0__1, GetFilePathForErrorInfo(filePath), e.Message);
        }

        Action<KeyValuePair<LnkProperty, object>> writeRecord = record => {
            writer.WriteLine(ValueToPropertyLine(record.Key, record.Value));
        };

        try {
            // Records are sorted by property name, ignoring case, so the output order does not
            // depend on insertion order.
            List<KeyValuePair<LnkProperty, object>> records = _Properties_.ToList(HAsStringComparer.CreateInvariant(true));

            // Ordinary properties are written first and special (flag) properties last, each group
            // in sorted order.
            foreach (KeyValuePair<LnkProperty, object> record in records) {
                if (!IsSpecialProperty(record.Key)) { writeRecord(record); }
            }

            foreach (KeyValuePair<LnkProperty, object> record in records) {
                if (IsSpecialProperty(record.Key)) { writeRecord(record); }
            }
        }
        catch (Exception e) {
            try {
                // Only IOException is wrapped as a write error; an unsupported property from
                // ValueToPropertyLine is rethrown unchanged. The writer is always closed, ignoring
                // close errors.
                if (e is IOException) { throw HOpFailedExceptionCreator.Create(HLnkConverter.Verbose.ERROR_OF_WRITING_IN_FILE_0__1, GetFilePathForErrorInfo(filePath), e.Message); }
                else
                throw;
            }
            finally {
                try { writer.Close(); }
                catch { }
            }
        }

        try {
            writer.Close();
        }
        catch (Exception e) {
            throw HOpFailedExceptionCreator.Create(HLnkConverter.Verbose.CAN_NOT_CLOSE_FILE_0__1, GetFilePathForErrorInfo(filePath), e.Message);
        }
    }

    /// <summary>Загружает свойства объекта ярлыка из файла ярлыка.</summary>
    ///
    /// <param name="filePath">Путь к файлу ярлыка.</param>
    /// 
    /// <exception cref="HOperationFailedException">Не удалось загрузить свойства объекта ярлыка из файла ярлыка.
    /// - Свойства ярлыка не поддерживаются для платформы, на которой запущено приложение.
    /// - Не удалось получить свойства ярлыка.
    /// - Не указаны ни свойство ярлыка Path, ни свойство ярлыка DisplayName.</exception>
    public void LoadFromShellLinkFile(string filePath)
    {
        HShellLinkProperties shellLinkProperties = CreateShellLinkProperties();

        try
        {

        HShellLinkSpecialProps shellLinkSpecialProps;

        shellLinkProperties.Load(filePath, out shellLinkSpecialProps);

        // Empty strings from the shell link become null, so an absent value and an empty one are
        // the same here and in the text format.
        Arguments        = shellLinkProperties.Arguments.EmptyAsNull();
        Description      = shellLinkProperties.Description.EmptyAsNull();
        Path             = shellLinkProperties.Path.EmptyAsNull();
        WorkingDirectory = shellLinkProperties.WorkingDirectory.EmptyAsNull();

        // DisplayName is kept only when there is no Path, so it is stored for shell objects alone.
        if (Path == null) DisplayName = shellLinkProperties.DisplayName.EmptyAsNull();

        int iconIndex;

        IconPath = shellLinkProperties.GetIconLocation(out iconIndex).EmptyAsNull();
        // The index is stored even with no icon path, so a loaded shortcut always has an IconIndex
        // value.
        IconIndex = iconIndex;

        HotKey  = shellLinkProperties.Hotkey;
        ShowCmd = shellLinkProperties.ShowCmd;

        RunAsAdministrator = shellLinkSpecialProps.RunAsAdministrator;

        // Checks the raw shell link values, not the stored ones, and rejects a shortcut with
        // neither a path nor a display name.
        CheckRequiredProperties(shellLinkProperties, filePath);

        }
        catch
        {
            HDisposable.TryDispose(ref shellLinkProperties);
            throw;
        }

        shellLinkProperties.Dispose();
    }

    /// <summary>Сохраняет свойства объекта ярлыка в файле ярлыка.</summary>
    ///
    /// <param name="filePath">Путь к файлу ярлыка.</param>
    /// 
    /// <exception cref="HOperationFailedException">Не удалось сохранить свойства объекта ярлыка в файле ярлыка.
    /// - Свойства ярлыка не поддерживаются для платформы, на которой запущено приложение.
    /// - Не удалось загрузить эталонный файл ярлыка.
    /// - Не указаны ни свойство ярлыка Path, ни свойство ярлыка DisplayName.
    /// - Не удалось сохранить файл ярлыка.</exception>
    public void SaveToShellLinkFile(string filePath)
    {
        HShellLinkProperties shellLinkProperties = CreateShellLinkProperties();

        try
        {

        // When a target path is set, a template shortcut from settings is loaded first so its
        // other data are kept; the template depends on whether the path looks like an executable.
        // No template is used when the setting is null or there is no Path.
        if (Path != null) {
            string dummyPath = shellLinkProperties.IsProbablyExecutablePath(Path) ? _Converter_.Settings.ExeDummyShortcutFilePath
                                                                                  : _Converter_.Settings.FolderDummyShortcutFilePath;
            if (dummyPath != null) {
                try {
                    shellLinkProperties.Load(dummyPath);
                }
                catch (HOperationFailedException e) {
                    throw HOpFailedExceptionCreator.Create(HLnkConverter.Verbose.CAN_NOT_LOAD_DUMMY_SHORTCUT_FILE_0__1, GetFilePathForErrorInfo(dummyPath), e.Message);
                }
            }
        }

        // Must come before the properties are set below.
        shellLinkProperties.BeginEnvironmentObstruction();

        // Every string is written, with null as an empty string, so values from the template are
        // overwritten rather than kept.
        shellLinkProperties.Path             = Path            .NullAsEmpty();
        shellLinkProperties.Arguments        = Arguments       .NullAsEmpty();
        shellLinkProperties.Description      = Description     .NullAsEmpty();
        shellLinkProperties.WorkingDirectory = WorkingDirectory.NullAsEmpty();

        if (Path == null) shellLinkProperties.DisplayName = DisplayName.NullAsEmpty();

        // Unset numbers are written as 0.
        shellLinkProperties.SetIconLocation(IconPath.NullAsEmpty(), IconIndex ?? 0);

        shellLinkProperties.Hotkey   = HotKey  ?? 0;
        shellLinkProperties.ShowCmd  = ShowCmd ?? 0;

        // Checked after all values are set and before saving, so no file is written when both Path
        // and DisplayName are empty or blank.
        CheckRequiredProperties(shellLinkProperties, filePath, true);

        shellLinkProperties.Save(filePath, new HShellLinkSpecialProps {
            RunAsAdministrator = RunAsAdministrator
        });

        }
        catch
        {
            HDisposable.TryDispose(ref shellLinkProperties);
            throw;
        }

        shellLinkProperties.Dispose();
    }

    /// <summary>Проверяет задание необходимых свойств в объекте ярлыка.</summary>
    ///
    /// <param name="shellLinkProperties">Объект свойств ярлыка, требующий проверки.</param>
    /// <param name="filePath">Путь к файлу ярлыка, для которого выполняется проверка.</param>
    /// <param name="savingAttempt">Значение <see langword="true"/>, если происходит попытка сохранить файл ярлыка; значение <see langword="false"/>, если происходит операция получения свойств.</param>
    ///
    /// <exception cref="HOperationFailedException">Не указаны ни свойство ярлыка Path, ни свойство ярлыка DisplayName.</exception>
    private void CheckRequiredProperties(HShellLinkProperties shellLinkProperties, string filePath, bool savingAttempt = false) {
        // White-space-only values count as missing.
        if (string.IsNullOrWhiteSpace(shellLinkProperties.Path) && string.IsNullOrWhiteSpace(shellLinkProperties.DisplayName)) 
            throw HOpFailedExceptionCreator.Create(HLnkConverter.Verbose.PRESENCE_OF_AT_LEAST_ONE_OF_SHORTCUT_PROPERTIES_IS_REQUIRED_PATH_DISPLAYNAME__0_1,
                savingAttempt ? HLnkConverter.Verbose.AttemptToSaveInFile : HLnkConverter.Verbose.File,
                GetFilePathForErrorInfo(filePath)
            );
    }

    /// <summary>Строковые свойства объекта ярлыка.</summary>
    private static readonly LnkProperty[] _StringProperties_ = {LnkProperty.Arguments, LnkProperty.Description, LnkProperty.IconPath, LnkProperty.Path, 
        LnkProperty.DisplayName, LnkProperty.WorkingDirectory};
    /// <summary>Целочисленные свойства объекта ярлыка.</summary>
    private static readonly LnkProperty[] _IntegerProperties_ = {LnkProperty.IconIndex, LnkProperty.ShowCmd};
    /// <summary>Свойства объекта ярлыка типа UInt16.</summary>
    private static readonly LnkProperty[] _UShortProperties_  = {LnkProperty.HotKey};
    /// <summary>Флаговые свойства объекта ярлыка.</summary>
    private static readonly LnkProperty[] _FlagProperties_    = {LnkProperty.RunAsAdministrator};
    /// <summary>Свойства объекта ярлыка, являющиеся массивом байт.</summary>
    private static readonly LnkProperty[] _ByteArrayProperties_ = {LnkProperty.IDList};
    /// <summary>Специальные свойства, требующие их ручного учитывания.</summary>
    private static readonly LnkProperty[] _SpecialProperties_ = HArray.Concatenate(_FlagProperties_);
    /// <summary>Имена строковых свойств объекта ярлыка.</summary>
    private static readonly string[] _StringPropertyNames_ = HArray.ToStrings(_StringProperties_);
    /// <summary>Имена целочисленных свойств объекта ярлыка.</summary>
    private static readonly string[] _IntegerPropertyNames_ = HArray.ToStrings(_IntegerProperties_);
    /// <summary>Имена свойств объекта ярлыка с разрешённым типом данных UInt16.</summary>
    private static readonly string[] _UShortPropertyNames_ = HArray.ToStrings(_UShortProperties_);
    /// <summary>Имена флаговых свойств объекта ярлыка.</summary>
    private static readonly string[] _FlagPropertyNames_ = HArray.ToStrings(_FlagProperties_);
    /// <summary>Имена свойств, являющихся массивом байт, объекта ярлыка.</summary>
    private static readonly string[] _ByteArrayPropertyNames_ = HArray.ToStrings(_ByteArrayProperties_);
    /// <summary>Имена специальных свойств, требующих их ручного учитывания.</summary>
    private static readonly string[] _SpecialPropertyNames_ = HArray.ToStrings(_SpecialProperties_);
    /// <summary>Имена всех свойств объекта ярлыка.</summary>
    private static readonly string[] _PropertyNames_ = HArray.Concatenate(_StringPropertyNames_, _IntegerPropertyNames_, _UShortPropertyNames_, _FlagPropertyNames_,
        _ByteArrayPropertyNames_);
}

///////////////////////////////////////////////////////////////////////////////////////////////////
}
