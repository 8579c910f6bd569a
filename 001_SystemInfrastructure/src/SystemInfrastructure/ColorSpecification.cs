namespace SystemInfrastructure
{
	/// <summary>
	/// A colour a target must show, with how far (per channel) its colour may be from it.
	/// </summary>
	public class ColorSpecification
	{
		public int Red;
		public int Green;
		public int Blue;
		public int Tolerance;

		public ColorSpecification()
		{
		}

		public ColorSpecification(int red, int green, int blue, int tolerance)
		{
			Red = red;
			Green = green;
			Blue = blue;
			Tolerance = tolerance;
		}

		public override string ToString()
		{
			return "(" + Red + "," + Green + "," + Blue + ")+-" + Tolerance;
		}
	}
}
