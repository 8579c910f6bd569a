using System;
using System.Collections;
using System.Net;
using System.Xml.Serialization;

using log4net;
using AldeVex.Util;


namespace SystemInfrastructure
{
	public class CommUtils 
	{
		/// <summary>
		/// Returns the first entry of the host's address list, whatever its address family; an
		/// empty list makes the index throw.
		/// </summary>
		public static string GetIPaddress() 
		{
			return Dns.GetHostByName(Dns.GetHostName()).AddressList[0].ToString();
		}

		/// <summary>
		/// All websites have the same max connection limit. 
		/// It turns out that some browsers, especially Netscape and Internet Explorer, 
		/// open two connections to web servers instead of just one connection. 
		/// Because of this, Microsoft set the connection limit limit default to two instead of one, 
		/// because Microsoft did not want Internet Explorer to look slow. 
		/// You can increase or decrease the number of connections that Microsoft allows in the machine.config file or the app.config file
		/// </summary>
		public static int MAX_SOCKET_CONNECTIONS  { get { return mMAX_SOCKET_CONNECTIONS; } }
		public static int MAX_SOCKET_DATA_SIZE    { get { return mMAX_SOCKET_DATA_SIZE; } }

		private static int mMAX_SOCKET_CONNECTIONS = 200; // you can increase the max connections given you have the ports to back it up.
		private static int mMAX_SOCKET_DATA_SIZE = 100000;
  
		
		/// <summary>
		/// Splits a text stream on an end tag, keeping the tag at the end of each packet. Text
		/// after the last tag goes back through leftover and is put in front of the next call's
		/// input, so a packet split across reads is rebuilt. Example: leftover "&lt;a&gt;1" plus
		/// input "&lt;/a&gt;&lt;a&gt;2" with tag "&lt;/a&gt;" gives one packet
		/// "&lt;a&gt;1&lt;/a&gt;" and leftover "&lt;a&gt;2".
		/// </summary>
		public static ArrayList SplitInboundPacketsIntoSeperatePackets(string inboundPackets, 
			string searchEndTag, ref string leftover)
		{
			ArrayList packetList = new ArrayList();
			string tempPacket = leftover + inboundPackets ;
			int tempItem = 0;
			int searchStart = 0;
			int searchTagLength = 0;

			tempItem = tempPacket.IndexOf(searchEndTag, searchStart);
			while (tempItem >= 0) 
			{
				// Length runs from the current start through the end of the tag, so the tag stays
				// part of the packet.
				searchTagLength = ( tempItem - searchStart) + searchEndTag.Length;
				string temp = tempPacket.Substring(searchStart,searchTagLength );
				temp = temp.Trim();
				packetList.Add(temp);

				// Move searching past the start of the search tag
				searchStart = tempItem + searchEndTag.Length;

				tempItem = tempPacket.IndexOf(searchEndTag, searchStart);
			}

			// If there is any left over put it into leftover
			if (searchStart < tempPacket.Length) 
			{
				// Trailing NUL characters are stripped from the leftover; each packet itself is
				// trimmed of whitespace instead.
				leftover = tempPacket.Substring( searchStart ).TrimEnd( EOL_TRIM_ARRAY );
			}
			else
			{
				leftover = "";
			}

			return packetList;
		}

		private static char[] EOL_TRIM_ARRAY = (new char[]{'\0'});

	}


}
