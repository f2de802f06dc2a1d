/*
 * Implements a simple SNTP client: a GD object is created with a host name, HP sends one 48-byte
 * request over UDP port 123 and stores the server's reply in the shared packet array. The public
 * properties then decode that array on each read: header bit fields, the four timestamps, and the
 * derived round-trip delay and clock offset. PrepareRequest writes the request into the same
 * array, stamping the local send time as the transmit timestamp. N is set only after a reply
 * passes LP, so ZP and UP are meaningful only after HP returns normally.
 */
namespace A {
	using System;
	using System.Net;
	using System.Net.Sockets;

	public class GD {
		private	const	byte				    PacketLength				= 48;							// Количество элементов в массиве
		
		private	const	byte				    ReferenceIdOffset			= 12;							// Идентификатор источника
		private	const	byte				    ReferenceTimestampOffset	= 16;							// Время последней синхронизации сервера
		private	const	byte				    OriginateTimestampOffset	= 24;							// T1 - Время отправки пакета серверу
		private	const	byte				    ReceiveTimestampOffset		= 32;							// T2 - Время получения пакета сервером
		private	const	byte				    TransmitTimestampOffset		= 40;							// T3 - Время отправки ответа сервером

		/// <summary>
		/// Holds the default DateTime until HP completes, so ZP and UP read before that mix a zero
		/// T4 into their results.
		/// </summary>
		public	System.DateTime					N;                                              // T4 - Время получения ответа

		private	string						    hostName;

		/// <summary>
		/// Shared buffer: it holds the request until HP replaces the whole array with the received
		/// datagram, which every getter then decodes.
		/// </summary>
		private	byte[] 						    packet				        = new byte[PacketLength];

		/// <summary>
		/// Only stores the host; no lookup or network traffic happens until HP is called.
		/// </summary>
		public GD(string host){
            hostName       = host;
		}

        public HD                               C {
            get {
                // The top two bits of byte 0 give 0 to 3, so every value maps to one of the four
                // cases.
                switch((byte) (packet [0] >> 6)) {
                    case  0:        return HD.O;    // 0 - Нет предупреждений
                    case  1:        return HD.P;    // 1 - В последней минуте 61 секунда
                    case  2:        return HD.V;    // 2 - В последней минуте 59 секунда
                    default:        return HD.Z;    // 3 - Неисправность, рассинхронизация
                }
            }
        }

        public    byte                          M {
            get {
                // Mask 0x38 keeps bits 3 to 5; for the request byte 0x1B this gives 0x18 >> 3 = 3.
                return (byte) ((packet [0] & 0x38) >> 3);
            }
        }

		public    System.DateTime               OP {
			get {
                // Converts the reference timestamp from the 1900-based UTC value to local time by
                // adding the current UTC offset.
                System.DateTime cd = ToDateTime(ReadTimestamp(ReferenceTimestampOffset)); 
                System.TimeSpan e  = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
                return cd + e;
            }
		}

		public    System.DateTime               PP {
			get {
				// No offset is added here: the server echoes the transmit timestamp the request
				// wrote, and PrepareRequest wrote it from local DateTime.Now.
				return ToDateTime(ReadTimestamp(OriginateTimestampOffset));
			}
		}

		public    System.DateTime               VP {
			get {
                System.DateTime cd = ToDateTime(ReadTimestamp(ReceiveTimestampOffset));
                System.TimeSpan e  = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
                return cd + e;
			}
		}
		
		public    System.DateTime               IP { 
			// The setter writes the DateTime as given with no conversion, while the getter below
			// adds the UTC offset to what it reads.
			set { 
				WriteTimestamp(TransmitTimestampOffset, value); 
			}
			get {
                System.DateTime cd = ToDateTime(ReadTimestamp(TransmitTimestampOffset));
                System.TimeSpan e  = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
                return cd + e;
            }
		}
		
		public    int                           ZP {
			get {
				// Computes (T2 - T1) + (T4 - T3), which equals (T4 - T1) - (T3 - T2); with T1=0,
				// T2=110, T3=120, T4=30 it gives 110 - 90 = 20 ms.
				return (int) (((VP - PP) + (N - IP)).TotalMilliseconds);
			}
		}
		
		public    int                           UP {
			get {
				// Computes ((T2 - T1) - (T4 - T3)) / 2; with the same numbers, (110 + 90) / 2 =
				// 100 ms, truncated to int.
				return (int) (((VP - PP) - (N - IP)).TotalMilliseconds / 2);
			}
		}

        public    XD                            D {
			get {
				// The low three bits give the mode: a request 0x1B yields 3 (XD.V), a reply byte
				// 0x1C yields 4 (XD.Z); 0, 6 and 7 all fall to XD.S.
				switch ((byte)(packet [0] & 0x7)) {
					case 1:
						return XD.O;
					case 2:
						return XD.P;
					case 3:
						return XD.V;
					case 4:
						return XD.Z;
					case 5:
						return XD.U;
					default:
						return XD.S;
				}
			}
		}

        public    CD                            T {
            get {
                // Byte 1 values 0 and 1 have their own cases, 2 to 15 map to CD.V and 16 to 255 to
                // CD.Z.
                switch (packet [1]) {
                    case 0:		    
				        return CD.O;      
			        case 1:  	    
				        return CD.P;      
			        default:		    
				        if (packet [1] <= 0xF)	return CD.V;      
				        else					return CD.Z;      
                }
            }
        }

        public    uint                          K {
            get {
                // Treats byte 2 as a power-of-two exponent, so 6 gives 64 and 10 gives 1024.
                return (uint) (System.Math.Round(System.Math.Pow(2, (double)packet [2])));
            }
        }

        public    double                        R {
            get {
                // Byte 3 is read as signed, so 0xEC means -20 and the result is 1000 * 2^-20,
                // about 0.00095.
                return 1000 * System.Math.Pow(2, (double)(sbyte)packet [3]);
            }
        }

        public    double                        A {
            get { 
                int ax = 0;
                // Bytes 4 to 7 form a big-endian 16.16 fixed-point value scaled by 1000, so
                // 0x00010000 gives 1000 and 0x00008000 gives 500.
                ax  = ((packet[4] * 256 + packet[5]) * 256 + packet[6]) * 256 + packet[7];
                return 1000 * (ax / 65536.0);
            }
        }

        public    double                        W {
            get { 
                int ax = 0;
                // Same 16.16 decoding as A, applied to bytes 8 to 11.
                ax  = ((packet[8] * 256 + packet[9]) * 256 + packet[10]) * 256 + packet[11];
                return 1000 * (ax / 65536.0);
            }
        }

        public    string                        Q {
            get {
                string s = "";
                // Byte 1 chooses the decoding of bytes 12 to 15: four characters for CD.O and
                // CD.P, version-dependent text for CD.V, and an empty string for CD.Z.
                switch (this.T) {
                    case CD.O:
                    case CD.P:
                        s += Convert.ToChar(packet [12]).ToString();
                        s += Convert.ToChar(packet [13]).ToString();
                        s += Convert.ToChar(packet [14]).ToString();
                        s += Convert.ToChar(packet [15]).ToString();
                        break;
                    case CD.V:
                        switch (M) {
                            case 3:
                                string ax = packet [12].ToString() + OJ.V(23246) + packet [13].ToString() + OJ.V(23246) + packet [14].ToString() + OJ.V(23246) + packet [15].ToString();
                                try {
                                     // Performs a reverse DNS lookup on the four bytes taken as an
                                     // IPv4 address; any exception while building the text falls
                                     // back to a fixed string.
                                     s = System.Net.Dns.GetHostEntry(new IPAddress(new Byte [] { packet [12], packet [13], packet [14], packet [15] })).HostName + OJ.V(26155) + ax + OJ.V(26177);
                                }
                                catch (Exception) {
                                     s = OJ.V(647684);
                                }
                                break;
                            case 4:
                                // Reads eight bytes starting at offset 12, so bytes 16 to 19 of
                                // the reference timestamp form the fraction part.
                                System.DateTime bx  = ToDateTime(ReadTimestamp(ReferenceIdOffset));
                                System.TimeSpan ay  = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
                                s = (bx + ay).ToString();
                                break;
                            default:
                                s = OJ.V(647684);
                                break;
                        }
                        break;
                }
                return s;
            }
        }

        /// <summary>
        /// Adds the millisecond count to midnight 1 January 1900, the epoch the timestamp fields
        /// count from; the result carries no time-zone conversion.
        /// </summary>
        private    System.DateTime               ToDateTime(ulong milliseconds) {
            System.TimeSpan e = System.TimeSpan.FromMilliseconds(milliseconds);
            return new System.DateTime(1900, 1, 1) + e;
        }
        
        private    ulong                         ReadTimestamp(byte offset) {
            ulong e = 0;
            ulong s = 0;
            
            for (int i = 0;  i <= 3; i++){
                e = 256 * e + packet [offset + i];
            }
            
            for (int i = 4;  i <= 7; i++){
                s = 256 * s + packet [offset + i];
            }
            
            // Reads a 32-bit big-endian seconds part and a 32-bit fraction, then returns
            // milliseconds; a fraction of 0x80000000 adds 0x80000000 * 1000 / 2^32 = 500 ms.
            return e * 1000 + (s * 1000)/(0x100000000);
        }
        
        private    void                          WriteTimestamp(byte offset, System.DateTime time) {
            ulong e = 0;
		    ulong s = 0;
		    
		    System.DateTime st = new System.DateTime(1900, 1, 1, 0, 0, 0);
		    // The cast drops sub-millisecond parts, and a time before 1900 would give a negative
		    // value before the cast to ulong.
		    ulong ax   = (ulong) ((time - st).TotalMilliseconds);
            e = ax  / 1000;
            // The millisecond remainder becomes a 2^32-based fraction; 250 ms becomes 250 * 2^32 /
            // 1000 = 0x40000000.
            s = ax % 1000 * 0x100000000 / 1000;
            
            {	ulong m = e;
			    // Each part is written big-endian by taking the low byte first and filling
			    // positions from the end backwards.
			    for (int i = 3; i >= 0; i--) {	this.packet [offset + i] = (byte) (m % 256);		m = m / 256;	}
            }
            {	ulong m = s;
			    for (int i = 7; i >= 4; i--) {	this.packet [offset + i] = (byte) (m % 256);		m = m / 256;	}
            }
        }
        
        private    void                          PrepareRequest() {											// Установка режимов в запросе SNTP 
            packet [0] = 0x1B;																            // Первые два бита 00 - индикатор, следующие три - номер версии = 011 (3), 
            for (int i = 1; i < PacketLength; i++) packet [i] = 0;										// последние три - режим 011. В сумме 00011011 или 0x1B.
            
            IP = DateTime.Now;				                                                            // Фиксируем в момент отправки запроса
        }

        public    void                          HP() {
            try {

				// Uses only the first address the host name resolves to, on SNTP port 123.
				IPEndPoint	remotePoint		    = new IPEndPoint(Dns.GetHostEntry(hostName).AddressList[0], 123);	// Точка получения времени
				UdpClient	s					= new UdpClient(remotePoint.AddressFamily);                 // Объект коммуникации по UDP
				
				s.Client.SendTimeout			= 15000;
				s.Client.ReceiveTimeout			= 15000;											    // Время ожидания ответного пакета
				
				s.Connect(remotePoint);                                                                     // Подключаемся к серверу

				PrepareRequest();

				int cnt = s.Send(packet, packet.Length);								                    // Отправляем запрос SNTP
               
                // Replaces the packet array with the received datagram, so its length can differ
                // from 48; LP checks that.
                packet =s.Receive(ref remotePoint);					                                        // Получаем ответ

				if (!LP()) {													                            // Корректные ли данные получены? 
                    throw new System.Exception(OJ.V(647691) + hostName);
				}

				// T4 is taken only after validation, so a rejected reply leaves N unchanged.
				N =  DateTime.Now;												                            // Фиксируем время получения пакета (T4)
            }
			catch (SocketException e) {
				// Only the message of the socket error is kept in the new exception; other
				// exception types pass through unchanged.
				throw new System.Exception(e.Message);
			}
        }
        
        public    bool                          LP() {
            // Accepts only replies of at least 48 bytes whose mode field is 4, which D maps to
            // XD.Z.
            if (packet.Length < PacketLength || (D != XD.Z))       return false;
            else                                                  return true;
        }
        
        public  override string                 ToString() {
            // Builds a multi-line report by concatenating a label from OJ.V before each decoded
            // field, reading the same packet through the properties above.
            string s = OJ.V(647736);
            
            switch (C) {
                case HD.O:
                    s += OJ.V(647769);
                    break;
                case HD.P:
                    s += OJ.V(647790);
                    break;
                case HD.V:
                    s += OJ.V(647843);
                    break;
                case HD.Z:
                    s += OJ.V(647896);
                    break;
            }
            
            s = s + OJ.V(647977) + M + OJ.V(481883);
            
            s = s + OJ.V(648014);

            switch (D) {
                case XD.S:
                    s += OJ.V(648027);
                    break;
                case XD.O:
                    s += OJ.V(648042);
                    break;
                case XD.P:
                    s += OJ.V(648075);
                    break;
                case XD.V:
                    s += OJ.V(648108);
                    break;
                case XD.Z:
                    s += OJ.V(648121);
                    break;
                case XD.U:
                    s += OJ.V(648134);
                    break;
            }
            
            s = s + OJ.V(648153);
            switch (T) {
                case CD.O:
                // CD.O and CD.Z append the same text.
                case CD.Z:
                    s += OJ.V(648176);
                    break;      
                case CD.P:  	
                    s += OJ.V(648199);
			        break;      
			    case CD.V:		   
                    s += OJ.V(648234);
                    break;      
            }
            s = s + OJ.V(648273) + IP;
            s = s + OJ.V(648302) + R + OJ.V(648329);
            s = s + OJ.V(648336) + K + OJ.V(648371);
            s = s + OJ.V(648376) + Q;
            s = s + OJ.V(648409) + W + OJ.V(648329);
            s = s + OJ.V(648448) + ZP + OJ.V(648329);
            s = s + OJ.V(648489) + UP + OJ.V(648329);
            s += OJ.V(481883);
            return s;
        }
	}
}

namespace A
{
    /// <summary>SNTP leap indicator (bits 6-7 of byte 0): none, 61-second minute, 59-second minute, clock not synchronized.</summary>
    public enum HD { O, P, V, Z }

    /// <summary>SNTP mode (bits 0-2 of byte 0): symmetric active, symmetric passive, client, server, broadcast, other.</summary>
    public enum XD { O, P, V, Z, U, S }

    /// <summary>SNTP stratum (byte 1): unspecified, primary reference, secondary reference, reserved.</summary>
    public enum CD { O, P, V, Z }
}
