/*
 * Holds a serial-port response: port number, baud rate, parity, stop bits and the bytes to send,
 * plus the flags common to response specifications. ResponseType is preset to ResponseType_RS232,
 * snapshots are off and both markup flags are on by default.
 */
using System.Xml.Serialization;
using System.Collections;

namespace SystemInfrastructure
{
	public class ResponseSpecificationRS232 : IResponseSpecificationRS232
	{
		#region fields.

		#region protected
		protected string mName;
		protected ResponseType mResponseType = ResponseType.ResponseType_RS232;
		protected bool mSaveSnapShots = false;
		protected ArrayList mEventSnapShots = new ArrayList();
		protected bool mMarkupPrimitive = true;
		protected bool mMarkupDiscriminator = true;
		/// <summary>
		/// Initial values used until a caller or deserialized XML sets the port settings; the
		/// setters accept any value without range checks.
		/// </summary>
		protected int mPortNum = -1;
		protected int mBaudRate = -1;
		protected byte mParity = 5;
		protected byte mStopBits = 3;
		/// <summary>
		/// Null until set; XmlSerializer writes a byte array as base64 text and omits it while
		/// null.
		/// </summary>
		protected byte[] mSendData = null;
		#endregion
		#region properties

		#region IResponseSpecification
		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		public ResponseType ResponseType
		{
			get { return mResponseType; }
			set { mResponseType = value; }
		}

		public bool SaveSnapShots
		{
			get { return mSaveSnapShots; }
			set { mSaveSnapShots = value; }
		}

		/// <summary>
		/// Excluded from XML and exposed without a setter, so the list is the one created with the
		/// instance.
		/// </summary>
		[XmlIgnore]
		public ArrayList EventSnapShots
		{
			get { return mEventSnapShots; }
		}

		public bool MarkupPrimitive
		{
			get { return mMarkupPrimitive; }
			set { mMarkupPrimitive = value; }
		}

		public bool MarkupDiscriminator
		{
			get { return mMarkupDiscriminator; }
			set { mMarkupDiscriminator = value; }
		}
		#endregion
		#region IResponseSpecificationRS232
		public int PortNum
		{
			get { return mPortNum; }
			set { mPortNum = value; }
		}

		public int BaudRate
		{
			get { return mBaudRate; }
			set { mBaudRate = value; }
		}

		public byte Parity
		{
			get { return mParity; }
			set { mParity = value; }
		}

		public byte StopBits
		{
			get { return mStopBits; }
			set { mStopBits = value; }
		}

		public byte[] SendData
		{
			get { return mSendData; }
			set { mSendData = value; }
		}
		#endregion
		#endregion
		#endregion
	}
}
