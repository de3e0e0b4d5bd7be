/*
 * Holds one payload update: an identifier, its raw bytes and a PayloadUpdateType, all set by the
 * constructor and left writable.
 */
namespace DSAClientCore.Models
{
    public class PayloadUpdate
    {
        public string PayloadId { get; set; }
        public byte[] Content { get; set; }
        public PayloadUpdateType UpdateType { get; set; }

        public PayloadUpdate(string payloadId, byte[] content, PayloadUpdateType updateType)
        {
            PayloadId = payloadId;
            Content = content;
            this.UpdateType = updateType;
        }
    }
}
