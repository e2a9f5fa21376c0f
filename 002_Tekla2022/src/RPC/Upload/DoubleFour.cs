/*
 * Groups four doubles X, Y, Z and W, each starting at 0. Because this is a class it is passed by
 * reference, so changing a shared instance changes it for everyone that holds it.
 */
namespace Calbedex.Plugins.Core.RPC
{
	public class DoubleFour
	{
		private double x;
		private double y;
		private double z;
		private double w;
		public double X
		{
			get
			{
				return x;
			}
			set
			{
				x = value;
			}
		}
		public double Y
		{
			get
			{
				return y;
			}
			set
			{
				y = value;
			}
		}
		public double Z
		{
			get
			{
				return z;
			}
			set
			{
				z = value;
			}
		}
		public double W
		{
			get
			{
				return w;
			}
			set
			{
				w = value;
			}
		}
	}
}
