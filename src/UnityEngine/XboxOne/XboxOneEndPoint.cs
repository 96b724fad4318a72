/*
 * Packs the native pointer to a secure tunnel's remote socket address into a 14-byte
 * SocketAddress, so it can pass through System.Net socket APIs, and unpacks it again. Serialize
 * writes the family Unspecified, then a four-byte signature at offsets 2 to 5, then the pointer's
 * 64-bit value at offsets 6 to 13. Create(SocketAddress) checks the family, size and signature
 * before it rebuilds the pointer.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Multiplayer;

namespace UnityEngine.XboxOne
{
	//*************************************
	// XboxOneEndPoint Class
	//*************************************

    [Serializable]
    public class XboxOneEndPoint : System.Net.EndPoint
    {
        //********************************
		// XboxOneEndPoint Variables
		//********************************
		// Where we stick in the native SecureTunnelSocketEndPoint pointer
		private IntPtr SDASocketAddrStorage;

		// packet signature, so we don't accidently use it for something else
		Byte[] OurPacketSignature = {95, 36, 19, 246};  

		// OurPacket is: AddressFamily(2) + OurPacketSignature(4) + SDASocketAddrStorage(8)
		private const int OurPacketSize = 2 + 4 + 8;
		
		// AddressFamily(2) + OurPacketSignature(4)
		private const int SDASocketStorageOffset = 2 + 4;

		//********************************
		// XboxOneEndPoint Properties
		//********************************
		
		// This property can be used to get the family of this socket. 
		public override AddressFamily AddressFamily 
		{
			get {
				// Fixed value; the endpoint stores no family of its own.
				return AddressFamily.InterNetworkV6;
				}
		}

        //********************************
		// XboxOneEndPoint Static Methods
		//********************************
        public static XboxOneEndPoint Create( Multiplayer.SecureTunnel securetunnel)
		{
		    // The public constructor repeats this check and also rejects a tunnel whose remote
		    // socket pointer is zero.
		    if (securetunnel == null)
		    {
			    throw new ArgumentNullException("securetunnel");
            }
			return new XboxOneEndPoint(securetunnel);
		}

        //********************************
		// XboxOneEndPoint Public Methods
		//********************************

		/*
		* Create the EndPoint from a SocketAddress.
		*/
        public override EndPoint Create(SocketAddress socketAddress)
        {
            if (socketAddress == null)
			{
				throw new ArgumentNullException("socketAddress");
            }
			// Serialize writes AddressFamily.Unspecified, so any other family means the address
			// was not built by this class.
			if (socketAddress.Family != AddressFamily.Unspecified)
			{
				throw new ArgumentException ("The specified socket is not an XboxEndPoint (needs to be AddressFamily.Unspecified)");
			} 

			// The size must be exactly 14: two family bytes, four signature bytes and eight
			// pointer bytes.
			if (socketAddress.Size != OurPacketSize) 
			{
				throw new ArgumentException("The specified socket is not an XboxEndPoint (wrong size!)");
			}
                 
            // Bytes 2 to 5 follow the family field and must match the signature that Serialize
            // wrote.
            if (socketAddress[2] != this.OurPacketSignature[0] ||
                socketAddress[3] != this.OurPacketSignature[1] || 
                socketAddress[4] != this.OurPacketSignature[2] || 
                socketAddress[5] != this.OurPacketSignature[3])    
            {
                throw new ArgumentException("The specified socket is not an XboxEndPoint (wrong signature!)");
            }

            // Copies bytes 6 to 13 out, in order, to rebuild the 64-bit pointer value.
            Byte[] SocketPtr = new Byte[8];
            for (int i = 0; i < SocketPtr.Length; ++ i)
            {
                SocketPtr[i] = socketAddress[SDASocketStorageOffset + i];
            }

            // BitConverter uses the machine's byte order, which matches the GetBytes call in
            // Serialize on the same machine.
            IntPtr p = new IntPtr(System.BitConverter.ToInt64(SocketPtr, 0));

            if (p == IntPtr.Zero)
			{
                throw new ArgumentException("The specified socket does not have a valid SecureTunnel Endpoint");
			}
        
        	return new XboxOneEndPoint(p);
        }

		/*
		* Serialize back into a SocketAddress.
		*/
		public override SocketAddress Serialize() 
		{    
			SocketAddress socketAddress = null;
            // With no stored pointer there is nothing to encode, so null is returned instead of an
            // address.
            if (SDASocketAddrStorage == IntPtr.Zero)
            {
                return null;
            }

            // SocketAddress keeps the family in bytes 0 and 1, so the signature starts at byte 2.
            socketAddress = new SocketAddress(AddressFamily.Unspecified, OurPacketSize);
            socketAddress[2] = this.OurPacketSignature[0];
            socketAddress[3] = this.OurPacketSignature[1];
            socketAddress[4] = this.OurPacketSignature[2];
            socketAddress[5] = this.OurPacketSignature[3];
            // GetBytes on a long yields 8 bytes, which fill offsets 6 to 13 exactly.
            Byte[] SocketPtr = System.BitConverter.GetBytes(SDASocketAddrStorage.ToInt64());
            for (int i = 0; i < SocketPtr.Length; ++ i)
            {
                socketAddress[SDASocketStorageOffset + i] = SocketPtr[i];
            }
			
			return socketAddress;
		}

        //********************************
		// XboxOneEndPoint Constructors
		//********************************

		public XboxOneEndPoint(Multiplayer.SecureTunnel securetunnel)
        {
            if (securetunnel == null)
            {
                throw new ArgumentNullException("securetunnel");
            }
            
			// Stores the pointer returned by the tunnel, not the bytes it points to.
			SDASocketAddrStorage = securetunnel.GetRemoteSocketAddressBytes();
			if (SDASocketAddrStorage == IntPtr.Zero)
			{
                throw new ArgumentException("securetunnel null remote socket");
            }
		}

		private XboxOneEndPoint(IntPtr SecureTunnelSocketEndPointAddrStorage)
		{
			if (SecureTunnelSocketEndPointAddrStorage == IntPtr.Zero)
			{
                throw new ArgumentNullException("SecureTunnelSocketEndPointAddrStorage");
            }

			SDASocketAddrStorage = SecureTunnelSocketEndPointAddrStorage;
			}

		/// <summary>
		/// Compiled in only when DEBUG is defined; calls to it are removed otherwise.
		/// </summary>
		[Conditional("DEBUG")]
		static private void ValidateIntPtr(IntPtr st, string ExceptionString)
		{
			Byte[] Validate = new Byte[2];
			Marshal.Copy(st, Validate, 0, Validate.Length);
			// Reads the first two bytes at st as a little-endian 16-bit family value and requires
			// InterNetworkV6.
			if (((Validate[1] << 8) | Validate[0]) != (int)AddressFamily.InterNetworkV6)
                {
				throw new ArgumentException(ExceptionString);
                }
			}	
		}

}
