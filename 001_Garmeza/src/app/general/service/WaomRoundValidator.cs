/*
 * Turns FluentValidation failures into log output and user messages. ReportFailures groups
 * failures by severity and builds one detailed text block per group: the class name line, then per
 * failure its fields and the property value read from the target object. It logs each block at the
 * level that matches the severity. The ReportResult overloads flatten results into one failure
 * list, log it through ReportFailures with no class or target, and then show the messages, one per
 * line, in a message box. CombineResultMessages and GetValidationMessage return only that message
 * text and log nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FluentValidation;
using FluentValidation.Results;

/// <summary>
/// バリデーター補助メソッド
/// </summary>
internal static partial class ValidationReporter
{
    // 文字列化する際の用のStringBuilderサイズ
    private static readonly int _size = 500;

    /// <summary>
    /// バリデーション実行 : ログ出力用
    /// バリデーションの結果をログに出力する
    /// </summary>
    /// <param name="failures">バリデーションのエラー一覧</param>
    /// <param name="className">クラス名</param>
    /// <param name="targetObj">対象オブジェクト</param>
    public static void ReportFailures(List<ValidationFailure> failures, object className, object targetObj)
    {
        // A null or empty list logs nothing.
        if (failures == null || failures.Count == 0)
        {
            return;
        }

        // With no class name the block begins with an empty line, because AppendLine of an empty
        // string still adds a line break.
        string classNameLine = className != null ? string.Format(ResourceStrings.LookupString(-337323582), className) : string.Empty;

        // 重要度別にチェック結果を取得
        foreach (IGrouping<Severity, ValidationFailure> failureList in failures.GroupBy(x => x.Severity))
        {
            // 重要度ごとにエラー内容文字列取得
            string sbIp = GetErrorString(failureList, classNameLine, targetObj);

            // エラー内容をログに出力
            WriteErrorLog(failureList.Key, sbIp);
        }
    }

    /// <summary>
    /// エラー内容文字列取得
    /// </summary>
    /// <param name="failureList">エラー一覧</param>
    /// <param name="classNameLine">対象クラス名文字列</param>
    /// <param name="targetObj">対象オブジェクト</param>
    /// <returns>エラー内容文字列</returns>
    private static string GetErrorString(
        IEnumerable<ValidationFailure> failureList,
        string classNameLine,
        object targetObj)
    {
        // Each severity group gets its own builder, so the class name line heads every log entry.
        StringBuilder sbIp = new StringBuilder().AppendLine(classNameLine);
        foreach (ValidationFailure failure in failureList)
        {
            // The value is looked up again for each failure, using the same target object and that
            // failure's property name.
            string propertyValue = GetPropertyValue(targetObj, failure.PropertyName);
            
            GetErrorDetail(failure, sbIp, propertyValue);
        }

        return sbIp.ToString();
    }

    /// <summary>
    /// プロパティの値文字列取得
    /// </summary>
    /// <param name="targetObj">対象オブジェクト</param>
    /// <param name="invalidPropertyName">プロパティ名</param>
    /// <returns>プロパティの値文字列</returns>
    private static string GetPropertyValue(object targetObj, string invalidPropertyName)
    {
        // With a null target the value is empty, and AppendField then leaves out the property
        // value line entirely.
        if (targetObj is null)
        {
            return string.Empty;
        }

        // Any exception thrown by the path lookup is swallowed, so a property name that cannot be
        // resolved never stops the log output.
        try
        {
            // targetObjからPropertyを取得する
            return SystemHelpers.GetPropertyPath(targetObj, invalidPropertyName)?.ToString() ?? string.Empty;
        }
        catch
        {
            // 取得できない場合、プロパティ部には空を表示させる
            return string.Empty;
        }
    }

    /// <summary>
    /// エラーレベルに合わせたログ出力
    /// </summary>
    /// <param name="severity">エラーレベル</param>
    /// <param name="sbIp">エラー内容</param>
    private static void WriteErrorLog(Severity severity, string sbIp)
    {
        // Any severity other than Info, Warning or Error is logged at debug level.
        switch (severity)
        {
            // 情報
            case Severity.Info:
                Logger.LogInfo(sbIp, null);
                break;
            // 警告
            case Severity.Warning:
                Logger.LogWarning(sbIp, null);
                break;
            // エラー
            case Severity.Error:
                Logger.LogError(sbIp, null);
                break;
            default:
                Logger.LogDebug(sbIp, null);
                break;
        }
    }

    /// <summary>
    /// ValidationResultのエラーメッセージを文字列にする
    /// </summary>
    /// <param name="validatedResult">ValidationResult</param>
    /// <returns>エラー内容文字列</returns>
    public static string GetValidationMessage(ValidationResult validatedResult)
    {
        List<ValidationResult> validationResultList = new List<ValidationResult>();
        // The single result is wrapped in a list so it can reuse CombineResultMessages.
        validationResultList.Add(validatedResult);

        return CombineResultMessages(validationResultList);
    }

    /// <summary>
    /// ValidationResultリストのエラーメッセージを文字列にする
    /// </summary>
    /// <param name="validationResultList">ValidationResultリスト</param>
    /// <returns>エラー内容文字列</returns>
    public static string CombineResultMessages(List<ValidationResult> validationResultList)
    {
        List<ValidationFailure> failures = new List<ValidationFailure>();
        // The Errors of each result are appended in list order, so the messages keep the order of
        // the results.
        validationResultList.ForEach(validationResult => failures.AddRange(validationResult.Errors));

        // エラー内容を文字列として返却
        return WriteErrorLog(failures);
    }

    /// <summary>
    /// 文字列が真を表すかどうかを判定
    /// </summary>
    /// <param name="resultLog">判定する文字列</param>
    /// <returns>真を表す場合はtrue</returns>
    public static bool IsTrueText(string resultLog) => resultLog.ToLower() == ResourceStrings.LookupString(-337323995);

    /// <summary>
    /// バリデーション結果をユーザーに通知する
    /// </summary>
    /// <param name="validatedResult">バリデーション結果</param>
    /// <param name="options">メッセージ表示設定</param>
    public static void ReportResult(ValidationResult validatedResult, MessageBoxOptions options)
    {
        // The single result is wrapped in a list and passed on to the list overload.
        ReportResult(new List<ValidationResult>() { validatedResult }, options);
    }

    /// <summary>
    /// バリデーション結果をユーザーに通知する
    /// </summary>
    /// <param name="validationResultList">バリデーション結果リスト</param>
    /// <param name="options">メッセージ表示設定</param>
    public static void ReportResult(List<ValidationResult> validationResultList, MessageBoxOptions options)
    {
        List<ValidationFailure> failures = new List<ValidationFailure>();
        validationResultList.ForEach(validationResult => failures.AddRange(validationResult.Errors));

        // The failures of all results go on together, so the user sees one combined message.
        ReportResult(failures, options);
    }

    /// <summary>
    /// バリデーションのエラーをログに出力し、そのメッセージを表示する
    /// </summary>
    /// <param name="failures">バリデーションのエラー一覧</param>
    /// <param name="options">メッセージ表示設定</param>
    public static void ReportResult(List<ValidationFailure> failures, MessageBoxOptions options)
    {
        // Nothing is logged or shown when there are no failures.
        if (failures == null || failures.Count == 0)
        {
            return;
        }

        // No class name or target is passed, so the logged blocks start with an empty line and
        // have no property value lines.
        ReportFailures(failures, null, null);
        // The detailed fields go only to the log; the caption gets just the error messages, one
        // per line.
        options.SetCaption(WriteErrorLog(failures));
        MessageBoxHelper.ShowMessage(options);
    }

    /// <summary>
    /// 想定外のエラーをユーザーに通知する
    /// </summary>
    /// <param name="options">メッセージ表示設定</param>
    public static void ReportUnhandled(MessageBoxOptions options)
    {
        // Shows the options exactly as given, with no logging and no change to the caption.
        MessageBoxHelper.ShowMessage(options);
    }

    /// <summary>
    /// エラーメッセージを改行区切りの文字列にする
    /// </summary>
    /// <param name="failures">バリデーション結果の一覧</param>
    /// <returns>
    /// エラーメッセージの文字列
    /// エラーが無い場合は空の文字列「""」
    /// </returns>
    private static string WriteErrorLog(List<ValidationFailure> failures)
    {
        // _size only sets the starting capacity; longer text grows the builder as needed.
        StringBuilder errorString = new StringBuilder(_size);
        foreach (ValidationFailure failure in failures)
        {
            // エラーメッセージが設定されていない場合は飛ばす
            if (string.IsNullOrEmpty(failure.ErrorMessage))
            {
                // Failures with a null or empty message add no line, so a list of only such
                // failures gives an empty string.
                continue;
            }

            // Each message ends with a line break, so messages A and B give A, newline, B,
            // newline.
            errorString.AppendLine(failure.ErrorMessage);
        }

        return errorString.ToString();
    }

    /// <summary>
    /// エラー内容をStringBuilderに追加する
    /// </summary>
    /// <param name="failure">エラーオブジェクト</param>
    /// <param name="sb">エラー内容を追加するStringBuilder</param>
    /// <param name="propertyValue">プロパティの値</param>
    private static void GetErrorDetail(
        ValidationFailure failure,
        StringBuilder sb,
        string propertyValue)
    {
        // Each failure is written between two looked-up marker lines, with one line for each field
        // in between.
        sb.AppendLine(ResourceStrings.LookupString(-337324020));
        sb.AppendField(ResourceStrings.LookupString(-337323934), string.Format(ResourceStrings.LookupString(-337315853), failure.Severity));
        sb.AppendField(ResourceStrings.LookupString(-337323960), failure.ErrorMessage);
        sb.AppendField(ResourceStrings.LookupString(-337323850), failure.ErrorCode);
        sb.AppendField(ResourceStrings.LookupString(-337323876), failure.PropertyName);
        sb.AppendField(ResourceStrings.LookupString(-337323894), propertyValue);
        // A null attempted value yields null, so AppendField leaves its line out.
        sb.AppendField(ResourceStrings.LookupString(-337323792), failure.AttemptedValue?.ToString());
        sb.AppendLine(ResourceStrings.LookupString(-337323810));
    }

    /// <summary>
    /// StringBuilderに項目を追加する
    /// </summary>
    /// <param name="sb">StringBuilder</param>
    /// <param name="pName">項目名</param>
    /// <param name="value">値</param>
    internal static void AppendField(this StringBuilder sb, string pName, string value)
    {
        // A null or empty value drops the whole line, name included, so the blocks can differ in
        // length.
        if (!string.IsNullOrEmpty(value))
        {
            // Name, looked-up separator and value are written together on a single line.
            sb.AppendLine(pName + ResourceStrings.LookupString(-337372626) + value);
        }
    }
}
