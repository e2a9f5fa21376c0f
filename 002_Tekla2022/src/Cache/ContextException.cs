using System;

/// <summary>
/// 带上下文的异常类
/// </summary>
internal class ContextException : Exception
{
    // 异常数据
    public readonly ErrorCode Context;
    // 异常消息
    public readonly string Code = "NestedException inner exception";

    /// <summary>
    /// 构造函数，通过异常消息和异常数据初始化
    /// </summary>
    /// <param name="message">异常消息</param>
    /// <param name="context">异常数据</param>
    protected ContextException(string message, ErrorCode context) : base(message)
    {
        this.Context = context;
    }

    /// <summary>
    /// 构造函数，通过异常消息、异常数据和内部异常初始化
    /// </summary>
    /// <param name="message">异常消息</param>
    /// <param name="context">异常数据</param>
    /// <param name="innerException">内部异常</param>
    protected ContextException(string message, ErrorCode context, Exception innerException) : base(message, innerException)
    {
        this.Context = context;
    }
}
