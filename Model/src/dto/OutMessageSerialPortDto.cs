/*
 * Pairs a serial-port control's settings with the SerialPort used to send.
 */
using System.IO.Ports;

namespace Model.dto
{
    public class OutMessageSerialPortDto
    {
        public DControlSerialPort dControlSerialPort { get; set; }
        public SerialPort serialPort { get; set; }
    }
}
