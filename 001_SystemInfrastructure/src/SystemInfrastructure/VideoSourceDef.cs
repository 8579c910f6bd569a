using System;
using System.Xml.Serialization ;
using System.Drawing ; // For Size 

namespace SystemInfrastructure
{
	/// <summary>
	/// Definition of a video source: properties required to open a VideoSource
	/// </summary>
	[Serializable]
	public class VideoSourceDef : ICloneable
	{
		/// <summary>
		/// Filename used when creating a VideoFileSource
		/// </summary>
		protected string mSource = "";
		/// <summary>
		/// A frame rate of 0.0 means no rate has been set.
		/// </summary>
		protected double mFrameRate = 0.0;
		protected int mLoop = 0;
		protected int mInputSelector = 0;

		protected System.Drawing.Size mFrameSize;
		
		protected bool mShowVideoMonitor = false ; 
		/// <summary>
		/// MaxValue means no base time has been assigned.
		/// </summary>
		protected DateTime mBaseTime = DateTime.MaxValue;

		public VideoSourceDef(string sourceName) 
		{
			this.Source = sourceName ;
		}

		public VideoSourceDef(string sourceName, int input)
		{
			this.Source = sourceName;
			this.InputSelector = input ;
		}

		public VideoSourceDef()
		{
		}

		public VideoSourceDef(string filename, double absoluteFramerate)
		{
			this.Source = filename;
			this.FrameRate = absoluteFramerate;
		}

		public VideoSourceDef(string filename, double absoluteFramerate, MediaRange range)
		{
			this.Source = filename;
			this.FrameRate = absoluteFramerate;
			this.Range = range;
		}

		/// <summary>
		/// Implementation of ICloneable; the media range is copied as well.
		/// </summary>
		/// <returns>Copy of this definition</returns>
		public Object Clone()
		{
			// mRange is deep-cloned and must be non-null or this throws.
			VideoSourceDef vsd = new VideoSourceDef();
			vsd.mSource = this.mSource;
			vsd.mFrameRate = this.mFrameRate;
			vsd.mLoop = this.mLoop;
			vsd.mInputSelector = this.mInputSelector;
			vsd.mShowVideoMonitor = this.mShowVideoMonitor ;
			vsd.mRange = (MediaRange)this.mRange.Clone();
			vsd.mBaseTime = this.mBaseTime;
			vsd.mFrameSize = this.mFrameSize;

			return vsd;
		}

		public Size FrameSize
		{
			get {return mFrameSize;}
			set {mFrameSize = value;}
		}
		
		/// <summary>
		/// Hardware input channel: Not used for files and othe media; used for Bt848 capture cards.
		/// </summary>
		public int InputSelector
    {
      get{return mInputSelector;}
      set{mInputSelector = value;}
    }

		/// <summary>
		/// Number of times to loop playback; applies only when source is file or other rewindable media.
		/// </summary>
    public int Loop
    {
      get{return mLoop;}
      set{mLoop = value;}
    }

		/// <summary>
		/// Subrange in video maintained as a MediaRange object.
		/// </summary>
    private MediaRange mRange = new MediaRange();

		/// <summary>
		/// Subrange in video maintained as a MediaRange object.
		/// </summary>
		public MediaRange Range
    {
      get{return mRange;}
      set{mRange = value;}
    }

		
    public string Source
    {
      get{return mSource;}
      set{mSource = value;}
    }
    
    /// <summary>
    /// The frame rate that the source is capturing or playing; for playback the frame rate may be increased to implement a "fast forward".
    /// </summary>
		public double FrameRate
    {
      get{return mFrameRate;}
      set{mFrameRate = value;}
    }

		public bool ShowVideoMonitor
    {
      get{return mShowVideoMonitor;}
      set{mShowVideoMonitor = value;}
    }

		public DateTime BaseTime
		{
			get{ return mBaseTime; }
			set{ mBaseTime = value; }
		}

        public override string ToString()
		{
			// The numbered placeholders must line up with the args array below; adding a field
			// means extending both together.
			String temp = "VideoSourceDef" +
			"\n" + "(" +
			"\n" + "\tSource={0}" +
            "\n" + "\tLoop={1}" +
			"\n" + "\tFrameRate={2}" +
			"\n" + "\tRange={3}" +
            "\n" + "\tShowVideoMonitor={4}" +
			"\n" + "\tInputSelector={5}" +
			"\n" + "\tBaseTime={6}" +
			"\n" + ")" +
			"\n";
			
			object[] args = {
								this.mSource, 
								this.mLoop, 
								this.mFrameRate, 
								this.mRange.ToString(), 
								this.mShowVideoMonitor.ToString(),
								this.mInputSelector,
								this.mBaseTime
							  };

			return String.Format(temp, args);
		}
	}
}
