/*
 * Command-line tool that checks five arguments and writes a QR code image of the given text into a
 * file. Main validates the arguments in order: action flag, directory, extension, then text. It
 * then hands off to gerearCodigoQR, which configures the encoder, encodes the text and saves the
 * image in the matching format. Errors are printed in dark red.
 */
using System;
using System.IO;
using System.Drawing;
using ThoughtWorks.QRCode.Codec;

namespace QRCode
{
    class Program
    {
        static void Main(string[] args)
        {
            bool falla = false;

            // Exactly five arguments are required. For example, "-qr C:\out codigo png hola" gives
            // the action, directory, file name, extension and text in that order.
            if (args.Length != 5)
            {
                falla = true;
            }
            else
            {
                string accion = args[0];
                string directorio = args[1];
                string nombreArchivo = args[2];
                string extArchivo = args[3];
                string texto = args[4];


                // Equals here is ordinal and case-sensitive, so "-QR" or "PNG" are rejected.
                if (!accion.Equals("-qr"))
                {
                    falla = true;
                }
                else if (!Directory.Exists(directorio))
                {
                    Console.ForegroundColor = ConsoleColor.DarkRed;

                    Console.WriteLine("La ruta especificada no existe, favor de verificar.");
                }
                else if (!extArchivo.Equals("jpg") && !extArchivo.Equals("bmp") && !extArchivo.Equals("png"))
                {
                    Console.ForegroundColor = ConsoleColor.DarkRed;

                    Console.WriteLine("El formato de imagen es incorrecto, verificar que se sea cualquiera de estos (jpg|bmp|png).");
                }
                else if (texto.Equals(""))
                {
                    Console.ForegroundColor = ConsoleColor.DarkRed;

                    Console.WriteLine("Favor de incluir texto para convertir en código QR.");
                    falla = true;
                }
                else
                {
                    gerearCodigoQR(directorio, nombreArchivo, extArchivo, texto);
                }
            }

            // The usage text prints for a wrong argument count, a wrong action or empty text.
            if (falla)
            {
                Console.ForegroundColor = ConsoleColor.DarkRed;

                Console.WriteLine("Favor de ingresar los parametros correctos.");
                Console.WriteLine("Uso: QRCode.exe -qr ruta nombreArchivo extensión(jpg|bmp|png)");
            }

            // Resets the color on every path, since error branches leave it dark red.
            Console.ForegroundColor = ConsoleColor.White;
        }

        private static void gerearCodigoQR(string directory, string filename, string ext, string texto)
        {
            // Text of only spaces passes Main's empty check but stops here silently, with no file
            // and no message.
            if (texto.Trim() == string.Empty)
                return;

            QRCodeEncoder qrCode = new QRCodeEncoder();
            qrCode.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;

            try
            {
                // Each setter is wrapped so a rejected value prints the exception and abandons the
                // whole encode.
                qrCode.QRCodeScale = 4;
            }
            catch (Exception ex)
            {
                Console.ForegroundColor = ConsoleColor.DarkRed;

                Console.WriteLine(ex);
                return;
            }

            try
            {
                qrCode.QRCodeVersion = 7;
            }
            catch (Exception ex)
            {
                Console.ForegroundColor = ConsoleColor.DarkRed;

                Console.WriteLine(ex);
                return;
            }

            qrCode.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M;

            try
            {
                // Text too long for version 7 throws here and is printed like a failed save.
                Image image = qrCode.Encode(texto);

                // Main allows only these three extensions, so exactly one branch matches. The
                // output is directory plus name, e.g. "codigo.png".
                if (ext.Equals("bmp"))
                    image.Save(Path.Combine(directory, filename + "." + ext), System.Drawing.Imaging.ImageFormat.Bmp);
                if (ext.Equals("jpg"))
                    image.Save(Path.Combine(directory, filename + "." + ext), System.Drawing.Imaging.ImageFormat.Jpeg);
                if (ext.Equals("png"))
                    image.Save(Path.Combine(directory, filename + "." + ext), System.Drawing.Imaging.ImageFormat.Png);
            }
            catch (Exception ex)
            {
                // Encode and save exceptions are printed in full and not rethrown.
                Console.ForegroundColor = ConsoleColor.DarkRed;

                Console.WriteLine(ex);
            }
        }
    }
}
