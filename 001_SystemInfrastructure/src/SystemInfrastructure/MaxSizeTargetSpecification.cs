using System.Text;
using System.Xml.Serialization;

namespace SystemInfrastructure
{
	/// <summary>
	/// Adds no Equals, so any two instances compare equal whatever their rectangles hold.
	/// </summary>
	public class MaxSizeTargetSpecification : TargetSpecification
	{
		// expected size of an object at the far edge of the scene
		public System.Drawing.RectangleF FarRectangle = System.Drawing.RectangleF.Empty;
		
		// expected size of an object at the near edge of the scene (closest to camera)
		public System.Drawing.RectangleF NearRectangle = System.Drawing.RectangleF.Empty;

		public MaxSizeTargetSpecification()
		{
		}

		public MaxSizeTargetSpecification(System.Drawing.RectangleF farRectangle, System.Drawing.RectangleF nearRectangle)
		{
			this.FarRectangle = farRectangle;
			this.NearRectangle = nearRectangle;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(GetType().Name);
			// With the defaults both rectangles print as empty, all zeros.
			sb.AppendFormat("(FarRectangle={0},NearRectangle={1})", FarRectangle, NearRectangle);
			return sb.ToString();
		}
	}
}
