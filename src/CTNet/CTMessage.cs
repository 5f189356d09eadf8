/*
 * Carries one message exchanged with the helper as JSON, and SendAsync overwrites Id before
 * sending.
 */
namespace CTNet
{
    public class CTMessage
    {
        public int hWnd;
        public string Id { get; set; }
        public string Command { get; set; }
        public string FileName { get; set; }
        public string Status { get; set; }
        public string Data { get; set; }

        public CTMessage()
        {
            // Empty defaults keep every serialized field a string rather than null.
            Id = "";
            Command = "";
            FileName = "";
            Status = "";
            Data = "";
            hWnd = 0;
        }
    }
}
