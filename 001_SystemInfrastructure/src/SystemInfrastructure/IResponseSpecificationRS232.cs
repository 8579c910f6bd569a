/*
 * Serial-port specification that adds a port number, baud rate, byte-sized parity and stop bits,
 * and the bytes to send.
 */
namespace SystemInfrastructure
{
	public interface IResponseSpecificationRS232 : IResponseSpecification
	{
		int    PortNum {get; set;}
		int    BaudRate {get; set;}
		byte   Parity {get; set;}
		byte   StopBits {get; set;}
		byte[] SendData {get; set;}
	}
}
