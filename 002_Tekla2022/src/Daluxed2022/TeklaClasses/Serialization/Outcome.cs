using System;

#nullable enable

/// <summary>
///     A discriminated union of two types. <br />
///     A value of this type is either <typeparamref name="T0" /> or
///     <typeparamref name="T1" />.
/// </summary>
internal readonly struct Outcome<T0, T1>
{
    /// <summary>
    ///     It is true when <typeparamref name="T0" />, false when <typeparamref name="T1" />.
    /// </summary>
    private readonly bool isSuccess;

    /// <summary>
    ///     The value of this when <see cref="isSuccess" /> is set to true.
    /// </summary>
    private readonly T0 successValue;

    /// <summary>
    ///     The value of this when <see cref="isSuccess" /> is set to false.
    /// </summary>
    private readonly T1 failureValue;

    /// <summary>
    ///     Creates a new <see cref="Outcome{T0,T1}" />.
    /// </summary>
    /// <param name="t0" />
    /// <param name="t1" />
    /// <param name="value0" />
    private Outcome(T0 t0, T1 t1, bool value0)
    {
        this.successValue = t0;
        this.failureValue = t1;
        isSuccess = value0;
    }

    /// <summary>
    ///     Returns the <typeparamref name="T0" />.
    ///     If this instance is <typeparamref name="T1" />, an exception will be thrown.
    /// </summary>
    public T0 GetSuccess()
    {
        if (isSuccess) return successValue;
        throw new InvalidOperationException("The value of this instance is not T0.");
    }

    /// <summary>
    ///     Returns the <typeparamref name="T1" />.
    ///     If this instance is <typeparamref name="T0" />, an exception will be thrown.
    /// </summary>
    public T1 GetFailure()
    {
        if (isSuccess)
            throw new InvalidOperationException("The value of this instance is not T1.");
        return failureValue;
    }

    /// <summary>
    ///     Returns true if this instance is <typeparamref name="T0" />, otherwise false.
    /// </summary>
    public bool IsSuccess()
    {
        return isSuccess;
    }

    /// <summary>
    ///     Returns true if this instance is <typeparamref name="T1" />, otherwise false.
    /// </summary>
    public bool IsFailure()
    {
        return !isSuccess;
    }

    /// <summary>
    ///     Returns a new instance of <see cref="Outcome{T0,T1}" /> with the value of <typeparamref name="T0" />.
    /// </summary>
    /// <param name="t0" />
    /// <returns></returns>
    public static Outcome<T0, T1> Success(T0 t0)
    {
        var t1 = default(T1);
        return new Outcome<T0, T1>(t0, t1, true);
    }

    /// <summary>
    ///     Returns a new instance of <see cref="Outcome{T0,T1}" /> with the value of <typeparamref name="T1" />.
    /// </summary>
    /// <param name="t1" />
    /// <returns></returns>
    public static Outcome<T0, T1> Failure(T1 t1)
    {
        var t0 = default(T0);
        return new Outcome<T0, T1>(t0, t1, false);
    }

    /// <summary>
    ///     Returns a new instance of <see cref="Outcome{R,T1}" />, where the results
    ///     of func are used to create the new instance. <br />
    ///     If the instance is <typeparamref name="T0" />, the function is applied to its value.
    ///     In this case, the result is a new instance of <see cref="Outcome{R,T1}" />, where
    ///     <typeparamref name="T0" /> of the this instance maps to <typeparamref name="R" /> of
    ///     the new instance via the function. <br />
    ///     If the instance is <typeparamref name="T1" />, this method returns the
    ///     <typeparamref name="T1" /> value of this instance, with the specified new type.
    /// </summary>
    /// <typeparam name="R"></typeparam>
    /// <param name="func"></param>
    /// <returns></returns>
    public Outcome<R, T1> Bind<R>(Func<T0, Outcome<R, T1>> func)
    {
        if (isSuccess) return func(this.GetSuccess());

        return new Outcome<R, T1>(default(R), this.GetFailure(), false);
    }

    /// <summary>
    ///     If the instance is <typeparamref name="T0" />, the function is applied to its value,
    ///     and the result is returned.
    /// </summary>
    public Optional<T1> Bind(Func<T0, Optional<T1>> func)
    {
        if (isSuccess) return func(this.GetSuccess());

        return new Optional<T1>(this.GetFailure(), false);
    }

    /// <summary>
    ///     If the instance is <typeparamref name="T1" />, returns its value wrapped on a <see cref="Optional{T1}" />.
    /// </summary>
    public Optional<T1> ToOption()
    {
        if (isSuccess)
        {
            var t1 = default(T1);
            return new Optional<T1>(t1, true);
        }

        return new Optional<T1>(this.GetFailure(), false);
    }

    public static implicit operator Outcome<T0, T1>(T0 t0)
    {
        return Success(t0);
    }

    public static implicit operator Outcome<T0, T1>(T1 t1)
    {
        return Failure(t1);
    }
}
