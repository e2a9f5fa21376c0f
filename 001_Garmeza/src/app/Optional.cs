/*
 * Holds a value together with an explicit set flag and a name used in error messages. Implicit
 * conversion from T marks the value set and CreateEmpty marks it unset. Both getters go through
 * IsValueSet, which also records that a check happened, and throw InvalidOperationException when
 * the value is unset.
 */
using System;

/// <summary>
/// 値が設定されているかどうかを持つ値
/// </summary>
internal sealed class Optional<T>
{
    // 値の名前
    public string Name;

    // 値が設定されているか
    private bool hasValue;

    // 値の設定有無を確認したか
    private bool valueChecked;

    // 値
    private readonly T value;

    /// <summary>
    /// The flag stays false here, so the implicit conversion must call SetHasValue(true) after
    /// using this constructor.
    /// </summary>
    public Optional(T value)
    {
        this.value = value;
    }

    public Optional(T value, bool hasValue, string name)
    {
        this.value = value;
        SetHasValue(hasValue);
        Name = name;
    }

    public void SetHasValue(bool hasValue)
    {
        this.hasValue = hasValue;
    }

    /// <summary>
    /// 値が設定されているかどうかを判定
    /// </summary>
    public bool IsValueSet()
    {
        valueChecked = true;
        return hasValue;
    }

    /// <summary>
    /// 値が設定されていないインスタンスを生成
    /// </summary>
    /// <param name="name">値の名前</param>
    public static Optional<T> CreateEmpty(string name)
    {
        return new Optional<T>(default(T), false, name);
    }

    /// <summary>
    /// Only the flag is tested, so converting a null reference still gives a set instance.
    /// </summary>
    public static implicit operator Optional<T>(T value)
    {
        Optional<T> optional = new Optional<T>(value);
        optional.SetHasValue(true);
        return optional;
    }

    /// <summary>
    /// 値を取得する（値が設定されていない場合は例外）
    /// </summary>
    public T GetValueOrThrow()
    {
        if (!IsValueSet())
        {
            throw new InvalidOperationException(string.Format(ResourceStrings.LookupString(-337370357), typeof(T), Name));
        }
        return value;
    }

    /// <summary>
    /// 値を取得する（値が設定されていない場合は指定した名前で例外）
    /// </summary>
    /// <param name="name">値の名前</param>
    public T GetValueFor(string name)
    {
        if (IsValueSet())
        {
            return value;
        }
        // Unlike GetValueOrThrow, the message names the caller's argument rather than the stored
        // Name.
        throw new InvalidOperationException(string.Format(ResourceStrings.LookupString(-337370188), typeof(T), name));
    }
}
