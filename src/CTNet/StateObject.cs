using System.IO;
using System.Net.Sockets;

namespace CTNet
{
    /// <summary>
    /// Receive state for one message body; a new one is built per message from the decoded length.
    /// </summary>
    public class StateObject
    {
        public Socket workSocket = null;
        public byte[] buffer;
        public int toReceive;
        public MemoryStream BufStream;         // Used to save information between iterations of BeginRead

        public CTMessage message;            // Used to save information between iterations of BeginRead

        private const int ChunkSize = 8192;


        // Constructor sets up everything for this round of reading
        public StateObject(int toRec)
        {
            //we will need to set up the stream and the buffer
            //Bufstream will contain the received bytes
            //buffer will be used by the socket.BeginReceive method

            toReceive = toRec;                        // The number of bytes in the incoming message
            BufStream = new MemoryStream();             // Create a stream to assemble the transmission
            // Example: a 500-byte message gets a 500-byte buffer, a 20000-byte one an 8192-byte
            // buffer reused across reads.
            buffer = new byte[System.Math.Min(toRec, ChunkSize)];   // Create a buffer for each read, no larger than the message
        }
    }

    /// <summary>
    /// Holds only the 4-byte length prefix that starts every message.
    /// </summary>
    public class InitStateObject
    {
        public Socket workSocket = null;
        public byte[] LenBuffer = new byte[4];

    }
}
