/*
 * Immutable three-value tuple with value equality. Two triples are equal when all three components
 * match under their default comparers, and the hash is built from the same components, so equal
 * triples hash alike.
 */
using System.Collections.Generic;

// 三元组
internal sealed class Triple<T0, T1, T2>
{
    /// <summary>
    /// These are set once in the constructor and are readonly afterwards, which keeps the hash
    /// stable.
    /// </summary>
    private readonly T0 _brief1;
    private readonly T1 _brief2;
    private readonly T2 _brief3;

    // 三元组初始化
    public Triple(T0 brief1, T1 brief2, T2 brief3)
    {
        this._brief1 = brief1;
        this._brief2 = brief2;
        this._brief3 = brief3;
    }

    // 获取第一个值
    public T0 GetFirst()
    {
        return this._brief1;
    }
    // 获取第二个值
    public T1 GetSecond()
    {
        return this._brief2;
    }
    // 获取第三个值
    public T2 GetThird()
    {
        return this._brief3;
    }

    // 判断三元组是否相同
    public override bool Equals(object obj)
    {
        Triple<T0, T1, T2> briefInfo2T0T1T = default(Triple<T0, T1, T2>);
        Triple<T0, T1, T2> briefInfo2T0T1T1 = obj as Triple<T0, T1, T2>;
        // The same reference short-circuits to true; for a different type, "as" yields null, which
        // then fails the null check below.
        if (object.ReferenceEquals(this, briefInfo2T0T1T1))
        {
            return true;
        }
        else
        {
            briefInfo2T0T1T = briefInfo2T0T1T1;
        }
        // Components are compared in order, and the first mismatch returns false.
        return (briefInfo2T0T1T == null || !EqualityComparer<T0>.Default.Equals(this._brief1, briefInfo2T0T1T._brief1) || !EqualityComparer<T1>.Default.Equals(this._brief2, briefInfo2T0T1T._brief2) ? false : EqualityComparer<T2>.Default.Equals(this._brief3, briefInfo2T0T1T._brief3));
    }

    // 获取三元组哈希码
    public override int GetHashCode()
    {
        // Each step multiplies the running value by a constant and adds the next component's hash,
        // wrapping on overflow; swapping two components usually changes the result.
        return unchecked(((-315908141 * -1521134295 + EqualityComparer<T0>.Default.GetHashCode(this._brief1)) * -1521134295 + EqualityComparer<T1>.Default.GetHashCode(this._brief2)) * -1521134295 + EqualityComparer<T2>.Default.GetHashCode(this._brief3));
    }

    // 生成三元组字符串
    public override string ToString()
    {
        // Null components become null arguments, which string.Format prints as empty text.
        object[] argumentType = new object[] { this._brief1?.ToString(), this._brief2?.ToString(), this._brief3?.ToString() };
        return string.Format("<brief1> = {0}, <brief2> = {1}, <brief3> = {2}", argumentType);
    }
}
