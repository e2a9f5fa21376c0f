/*
 * Stores a 3×3 float matrix as nine values in row-major order (index = row*3+column) and builds 2D
 * scale, rotation and translation transforms for row vectors: a point (x, y, 1) is multiplied on
 * the left, so translation sits in the last row. Factories and FromArray fill a fresh array, and
 * accessors read or write one slot. Because a product applies its left operand first, A * B
 * transforms by A and then by B.
 */
using System;

internal struct
	Matrix3x3
{
	/// <summary>
	/// The struct holds only a reference to this array, so copies of the struct share it and a
	/// SetMxx on one copy shows through the other; ToArray and FromArray clone to avoid that
	/// sharing.
	/// </summary>
	private float[] values;

	public Matrix3x3(float m00,float m01,float m02,
		float m10,float m11,float m12,
		float m20,float m21,
		float m22)  {
		float[] items=new float[9];
		items[0]=m00;
		items[1]=m01;
		items[2]=m02;
		items[3]=m10;
		items[4]=m11;
		items[5]=m12;
		items[6]=m20;
		items[7]=m21;
		items[8]=m22;
		this.values=items;
	}
	/// <summary>
	/// Each call allocates a new zeroed array, which operator * uses as its accumulator.
	/// </summary>
	public static Matrix3x3 Zero()  {
		float[] items=new float[9];
		items[0]=0;
		items[1]=0;
		items[2]=0;
		items[3]=0;
		items[4]=0;
		items[5]=0;
		items[6]=0;
		items[7]=0;
		items[8]=0;
		return new Matrix3x3(items[0],items[
			1],items[
			2],items[
			3],items[
			4],items[
			5],items[
			6],items[
			7],items[
			8]);
	}
	public static Matrix3x3 Identity()  {
		float[] items=new float[9];
		items[0]=1;
		items[1]=0;
		items[2]=0;
		items[3]=0;
		items[4]=1;
		items[5]=0;
		items[6]=0;
		items[7]=0;
		items[8]=1;
		return new Matrix3x3(items[0],items[
			1],items[
			2],items[
			3],items[
			4],items[
			5],items[
			6],items[
			7],items[
			8]);
	}
	public override int GetHashCode()  {
		int[] hashes=
			new int[9];
		hashes[0]=
				this.
					values[0].GetHashCode();
		hashes[1]=
				this.
					values[1].GetHashCode();
		hashes[2]=
				this.
					values[2].GetHashCode();
		hashes[3]=values[3].GetHashCode();
		hashes[4]=values[4].GetHashCode();
		hashes[5]=values[5].GetHashCode();
		hashes[6]=values[6].GetHashCode();
		hashes[7]=values[7].GetHashCode();
		hashes[8]=values[8].GetHashCode();

		int n=HashUtilities.ComputeHash(hashes);
		return n;
	}
	/// <summary>
	/// Null or any non-Matrix3x3 object is unequal; otherwise the comparison in == decides.
	/// </summary>
	public override bool Equals(object obj)  {
		bool flag=obj is
			Matrix3x3;
		bool rt;
		if (!flag)
		{
			rt=false;
		}
		else
		{
			Matrix3x3 self=this;
			rt=self ==
			(Matrix3x3)obj;
		}
		return rt;
	}
	/// <summary>
	/// Compares floats with !=, so a NaN entry makes a matrix unequal even to itself, while 0 and
	/// -0 compare equal.
	/// </summary>
	public static bool operator ==
		(Matrix3x3 left,Matrix3x3 right)  {
		for (int index=0;index < 9;++index)
		{
			if (left.values[index] !=
				right.values[index])
			{
				return false;
			}
		}
		return true;
	}
	public static bool operator !=
		(Matrix3x3 left,Matrix3x3 right)  {
		bool rt;
		rt=!(left ==
			right);

		return rt;
	}
	public float[] ToArray()  {
		return (float[])this.values.Clone();
	}
	/// <summary>
	/// A length other than nine throws ArgumentException; a null source fails at the Length read
	/// with NullReferenceException.
	/// </summary>
	public static Matrix3x3 FromArray(float[] source)  {
		if (source.Length!=9)
		{
			throw new 
				ArgumentException(StringPool.GetString(744477211));
		}
		Matrix3x3 matrix;
		matrix=default(Matrix3x3);
		matrix.values=(float[])source.Clone();
		return matrix;
	}
	public float GetM00()  {
		return this.values[0];
	}
	public void SetM00(float value)  {
		this.values[0]=value;
	}
	public float GetM01()  {
		return this.values[1];
	}
	public void SetM01(float value)  {
		this.values[1]=value;
	}
	public float GetM02()  {
		return this.values[2];
	}
	public void SetM02(float value)  {
		this.values[2]=value;
	}
	public float GetM10()  {
		return this.values[3];
	}
	public void SetM10(float value)  {
		this.values[3]=value;
	}
	public float GetM11()  {
		return this.values[4];
	}
	public void SetM11(float value)  {
		this.values[4]=value;
	}
	public float GetM12()  {
		return this.values[5];
	}
	public void SetM12(float value)  {
		this.values[5]=value;
	}
	public float GetM20()  {
		return this.values[6];
	}
	public void SetM20(float value)  {
		this.values[6]=value;
	}
	public float GetM21()  {
		return this.values[7];
	}
	public void SetM21(float value)  {
		this.values[7]=value;
	}
	public float GetM22()  {
		return this.values[8];
	}
	public void SetM22(float value)  {
		this.values[8]=value;
	}
	/// <summary>
	/// Entry (row, column) sums left[row,k] * right[k,column] over k. Example: FromScale((2,2)) *
	/// FromTranslation((5,0)) has last row (5,0,1), so point (1,0) becomes 2*1+5 = 7, scaled to
	/// (2,0) and then moved to (7,0).
	/// </summary>
	public static Matrix3x3
		operator *(Matrix3x3 left,Matrix3x3 right)  {
		Matrix3x3 product=Zero();
		for (int column=0;column <=
			2;++column)
		{
			for (int row=0;row <=2;++row)
			{
				for (int k=0;k <=
					2;++k)
				{
					product.values[row*
						3+column]+=left.values[row*
						3+k]*
						right.values[column+
						k*3];
				}
			}
		}
		return product;
	}
	public static Matrix3x3 FromScale(Float2 scale)  {
		float scaleX=scale.X;
		float by=0;
		float id=0;
		float zero=0;
		float[] items=new float[9];
		items[0]=scaleX;
		items[1]=by;
		items[2]=id;
		items[3]=zero;
		items[4]=scale.Y;
		items[5]=0;
		items[6]=0;
		items[7]=0;
		items[8]=1;
		return new Matrix3x3(items[0],items[
			1],items[
			2],items[
			3],items[
			4],items[
			5],items[
			6],items[
			7],items[
			8]);
	}
	/// <summary>
	/// The angle is in radians. With row vectors, x' = x*cos - y*sin and y' = x*sin + y*cos, so π/2
	/// maps (1,0) to about (0,1).
	/// </summary>
	public static Matrix3x3 FromRotation(float angle)  {
		float cos=(float)global::System.Math.
			Cos(angle);
		float sin=(float)global::System.Math.
			Sin(angle);
		float[] items=new float[9];
		items[0]=cos;
		items[1]=sin;
		items[2]=0;
		items[3]=-sin;
		items[4]=cos;
		items[5]=0;
		items[6]=0;
		items[7]=0;
		items[8]=1;
		return new Matrix3x3(items[0],items[
			1],items[
			2],items[
			3],items[
			4],items[
			5],items[
			6],items[
			7],items[
			8]);
	}
	/// <summary>
	/// The offset goes in m20 and m21, which TransformPoint adds as constants; offset (5,0) moves
	/// (1,1) to (6,1).
	/// </summary>
	public static Matrix3x3 FromTranslation(Float2 offset)  {
		float[] items=new float[9];
		items[0]=1;
		items[1]=0;
		items[2]=0;
		items[3]=0;
		items[4]=1;
		items[5]=0;
		items[6]=offset.X;
		items[7]=offset.Y;
		items[8]=1;
		return new Matrix3x3(items[0],items[
			1],items[
			2],items[
			3],items[
			4],items[
			5],items[
			6],items[
			7],items[
			8]);
	}
	/// <summary>
	/// Treats the point as (x, y, 1) and divides both results by w from the third column, which the
	/// factories here keep at 1. A w of zero gives infinite or NaN coordinates, because
	/// floating-point division does not throw.
	/// </summary>
	public Float2 TransformPoint(Point2D point)  {
		double scale=this.values[0]*
			point.X+this.values[3]*
			point.Y+this.values[6];
		double uy=this.values[1]*
			point.X+this.values[4]*
			point.Y+
			this.values[7];
		double inverseW=1.0/(
			this.values[2]*
			point.X+this.values[5]*
			point.Y+this.values[8]);
		return new Float2((float)
			(scale*inverseW),(float)(
			uy*inverseW));
	}
	public Float2 TransformPoint(Float2 point)  {
		float scale=
			this.values[0]*
			point.X+
			this.values[3]*
			point.Y+
			this.values[6];
		float uy=this.
			values[1]*point.X+
			this.values[4]*point.Y+
			this.values[7];
		float inverseW=1f/(this.
			values[2]*point.X+
			this.values[5]*point.Y+
			this.values[8]);
		return new Float2(scale*
			inverseW,uy*inverseW);
	}
	/// <summary>
	/// Uses only the upper-left 2×2 part, so translation and w are ignored: a direction is rotated
	/// and scaled but not moved.
	/// </summary>
	public Float2 TransformVector(Float2 vector)  {
		float yPart=this.
			values[3]*vector.Y;
		return new Float2(this.
			values[0]*vector.X+
			yPart,this.values[1]*
			vector.X+this.
			values[4]*vector.Y);
	}
}
