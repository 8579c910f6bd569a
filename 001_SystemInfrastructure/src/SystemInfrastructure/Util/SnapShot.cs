using System;
using System.Xml.Serialization;

namespace SystemInfrastructure.Util
{
	/// <summary>
	/// One captured frame (encoded image bytes). ExportFrame puts the frame into FrameData so that it
	/// travels in XML; ImportFrame restores it from there.
	/// </summary>
	public class SnapShot : IDisposable
	{
		public string FrameData;

		[XmlIgnore]
		public byte[] Frame;

		public SnapShot()
		{
		}

		public SnapShot(byte[] frame)
		{
			Frame = frame;
		}

		public void ExportFrame()
		{
			FrameData = Frame == null ? null : Convert.ToBase64String(Frame);
		}

		public void ImportFrame()
		{
			Frame = FrameData == null ? null : Convert.FromBase64String(FrameData);
		}

		public void Dispose()
		{
			Frame = null;
			FrameData = null;
		}

		public override string ToString()
		{
			return "SnapShot " + (Frame == null ? 0 : Frame.Length) + " bytes";
		}
	}
}
