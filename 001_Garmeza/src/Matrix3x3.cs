using System;

/// <summary>
/// A 3x3 homogeneous single-precision floating-point matrix.
/// </summary>
internal struct Matrix3x3
{
	float[] elements;

	public Matrix3x3(float val1, float val2, float val3, float val4, float val5, float val6, float val7, float val8, float val9)
	{
		elements = new float[9] { val1, val2, val3, val4, val5, val6, val7, val8, val9 };
	}

	public static Matrix3x3 Zero()
	{
		return new Matrix3x3(0, 0, 0,
					   0, 0, 0,
					   0, 0, 0);
	}

	public static Matrix3x3 Identity()
	{
		return new Matrix3x3(1, 0, 0, 0, 1, 0, 0, 0, 1);
	}

	public override int GetHashCode()
	{
		int[] values = new int[9];

		values[0] = elements[0].GetHashCode();
		values[1] = elements[1].GetHashCode();
		values[2] = elements[2].GetHashCode();
		values[3] = elements[3].GetHashCode();
		values[4] = elements[4].GetHashCode();
		values[5] = elements[5].GetHashCode();
		values[6] = elements[6].GetHashCode();
		values[7] = elements[7].GetHashCode();
		values[8] = elements[8].GetHashCode();

		return HashCombiner.Combine(values);
	}

	public override bool Equals(object obj)
	{
		// Check for null values and compare run-time types.
		if (obj == null || !(obj is Matrix3x3))
			return false;

		Matrix3x3 matrix = (Matrix3x3)obj;

		return this == matrix;
	}

	public static bool operator ==(Matrix3x3 a, Matrix3x3 b)
	{
		for (int i = 0; i < 9; i++)
			if (a.elements[i] != b.elements[i])
				return false;

		return true;
	}

	public static bool operator !=(Matrix3x3 a, Matrix3x3 b)
	{
		return !(a == b);
	}

	/// <summary>
	/// Returns a copy of the elements of the matrix.
	/// </summary>
	public float[] ToArray()
	{
		return (float[])elements.Clone();
	}

	/// <summary>
	/// Creates a new <see cref="Matrix3x3" /> instance from a float array.
	/// </summary>
	/// <param name="matrix">The float array to create the matrix from.</param>
	/// <returns>A new matrix instance.</returns>
	public static Matrix3x3 FromArray(float[] matrix)
	{
		if (matrix.Length != 9)
			throw new ArgumentException(ResourceStrings.LookupString(-337305884));

		return new Matrix3x3
		{
			elements = (float[])matrix.Clone()
		};
	}

	public float M11()
	{
		return elements[0];
	}

	public void SetM11(float value)
	{
		elements[0] = value;
	}

	public float M21()
	{
		return elements[1];
	}

	public void SetM21(float value)
	{
		elements[1] = value;
	}

	public float M31()
	{
		return elements[2];
	}

	public void SetM31(float value)
	{
		elements[2] = value;
	}

	public float M12()
	{
		return elements[3];
	}

	public void SetM12(float value)
	{
		elements[3] = value;
	}

	public float M22()
	{
		return elements[4];
	}

	public void SetM22(float value)
	{
		elements[4] = value;
	}

	public float M32()
	{
		return elements[5];
	}

	public void SetM32(float value)
	{
		elements[5] = value;
	}

	public float M13()
	{
		return elements[6];
	}

	public void SetM13(float value)
	{
		elements[6] = value;
	}

	public float M23()
	{
		return elements[7];
	}

	public void SetM23(float value)
	{
		elements[7] = value;
	}

	public float M33()
	{
		return elements[8];
	}

	public void SetM33(float value)
	{
		elements[8] = value;
	}

	public static Matrix3x3 operator *(Matrix3x3 value1, Matrix3x3 value2)
	{
		Matrix3x3 m = Zero();

		for (int i = 0; i < 3; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				for (int k = 0; k < 3; k++)
				{
					m.elements[i * 3 + j] += value1.elements[i * 3 + k] * value2.elements[j + k * 3];
				}
			}
		}

		return m;
	}

	public static Matrix3x3 FromScale(Float2 value)
	{
		return new Matrix3x3
		{
			elements = new float[9]{
				value.X, 0, 0,
				0, value.Y, 0,
				0, 0, 1
			}
		};
	}

	/// <summary>
	/// Creates a 2D homogeneous rotation matrix around the Z axis.
	/// </summary>
	/// <param name="angle">The angle of rotation in radians.</param>
	/// <returns>The created rotation matrix.</returns>
	public static Matrix3x3 FromRotation(float angle)
	{
		float cos = (float)Math.Cos(angle);
		float sin = (float)Math.Sin(angle);

		return new Matrix3x3
		{
			elements = new float[9]{
				cos, sin, 0,
				-sin, cos, 0,
				0, 0, 1
			}
		};
	}

	/// <summary>
	/// Creates a 2D homogeneous translation matrix.
	/// </summary>
	/// <param name="positions">The x and y translation values.</param>
	/// <returns>The created translation matrix.</returns>
	public static Matrix3x3 FromTranslation(Float2 positions)
	{
		return new Matrix3x3
		{
			elements = new float[9]{
				1, 0, 0,
				0, 1, 0,
				positions.X, positions.Y, 1
			}
		};
	}

	/// <summary>
	/// Transforms the specified point by the matrix.
	/// </summary>
	public Float2 TransformPoint(Vector2D point)
	{
		double x = elements[0] * point.X + elements[3] * point.Y + elements[6];
		double y = elements[1] * point.X + elements[4] * point.Y + elements[7];
		double inverseW = 1 / (elements[2] * point.X + elements[5] * point.Y + elements[8]);
		return new Float2
		{
			X = (float)(x * inverseW),
			Y = (float)(y * inverseW)
		};
	}

	/// <summary>
	/// Transforms the specified point by the matrix.
	/// </summary>
	public Float2 TransformPoint(Float2 point)
	{
		float x = elements[0] * point.X + elements[3] * point.Y + elements[6];
		float y = elements[1] * point.X + elements[4] * point.Y + elements[7];
		float inverseW = 1 / (elements[2] * point.X + elements[5] * point.Y + elements[8]);
		return new Float2
		{
			X = x * inverseW,
			Y = y * inverseW
		};
	}

	/// <summary>
	/// Transforms the specified vector by the matrix, ignoring the translation.
	/// </summary>
	public Float2 TransformVector(Float2 pos)
	{
		return new Float2
		(
			(elements[0] * pos.X) + (elements[3] * pos.Y),
			(elements[1] * pos.X) + (elements[4] * pos.Y)
		);
	}
}
