/*
 * Event data pairing an export result with a message; the constructor also writes the error text
 * onto that result.
 */
using System;

/// <summary>
/// 処理結果を通知するイベントデータ
/// </summary>
public sealed class ValidationEventArgs : EventArgs
{
    // 処理結果
    private ExportResult context;

    // メッセージ
    private string message;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="result">処理結果</param>
    /// <param name="errorMessage">エラーメッセージ</param>
    /// <param name="message">メッセージ</param>
    public ValidationEventArgs(ExportResult result, string errorMessage = "", string message = "")
    {
        SetContext(result);
        SetMessage(message);
        // The result must be non-null, and the error text is stored on the shared result object,
        // not on this event.
        result.ErrorMessage = errorMessage;
        // A null error message also differs from empty, so it too marks the result completed.
        if (errorMessage != string.Empty)
        {
            result.IsCompleted = true;
        }
    }

    public ExportResult GetContext()
    {
        return context;
    }

    public void SetContext(ExportResult value)
    {
        context = value;
    }

    public string GetMessage()
    {
        return message;
    }

    public void SetMessage(string value)
    {
        message = value;
    }
}
