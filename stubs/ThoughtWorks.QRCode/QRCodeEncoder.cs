// Stand-in for the ThoughtWorks.QRCode library, which can't be had here: it holds only what
// src/Program.cs calls and hands the encoding itself to QRCoder.
using System.Drawing;
using QRCoder;

namespace ThoughtWorks.QRCode.Codec
{
    public class QRCodeEncoder
    {
        public enum ENCODE_MODE { BYTE }

        // In QRCoder's order, so that a level casts onto its ECCLevel.
        public enum ERROR_CORRECTION { L, M, Q, H }

        // Not passed on: QRCoder picks the data mode from the text itself, byte mode for text outside the alphanumeric set.
        public ENCODE_MODE QRCodeEncodeMode { get; set; }

        public int QRCodeScale { get; set; }

        public int QRCodeVersion { get; set; }

        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; }

        // Each module QRCodeScale pixels square, dark on white, with no quiet zone.
        public Image Encode(string content)
        {
            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(content, (QRCodeGenerator.ECCLevel)QRCodeErrorCorrect, requestedVersion: QRCodeVersion))
            using (QRCoder.QRCode code = new QRCoder.QRCode(data))
                return code.GetGraphic(QRCodeScale, Color.Black, Color.White, false);
        }
    }
}
