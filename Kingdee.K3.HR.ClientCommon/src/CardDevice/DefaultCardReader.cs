/*
 * Reads an identity card through the native termb.dll library and turns the result into a
 * CardInfo. Read opens the port lazily through Open and requires Authenticate to return 1. It then
 * calls Read_Content and, only when that returns 1, parses the fixed-width file wz.txt and copies
 * zp.bmp into a backup folder. The port value in _portNum is the only state shared between calls:
 * zero means closed, and Close resets it so the next Read opens the port again. Every file path
 * except the backup folder is relative, so it resolves against the process's current working
 * directory.
 */
namespace Kingdee.K3.HR.ClientCommon.CardDevice
{
    using Kingdee.K3.HR.Common;
    using Kingdee.K3.HR.Common.Model;
    using System;
    using System.Drawing;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;

    public class DefaultCardReader : ICardReadable
    {
        private const string _photoBackupFolder = "BackupPhoto";
        private const string _photoFileExtension = ".bmp";
        private const string _readedPhotoName = "zp.bmp";
        /// <summary>
        /// Built once in the constructor as AppPath\BackupPhoto; each parsed photo is stored here
        /// as "&lt;IDNumber&gt;.bmp".
        /// </summary>
        private string _photoBackupPath;
        /// <summary>
        /// Value returned by InitCommExt; zero doubles as the "not open" marker checked by Read and
        /// Close.
        /// </summary>
        private int _portNum;
        /// <summary>
        /// Passed unchanged to Read_Content on every read.
        /// </summary>
        private int _readType = 1;

        public DefaultCardReader()
        {
            this._photoBackupPath = Path.Combine(global::Kingdee.K3.HR.Common.Environment.AppPath, "BackupPhoto");
        }

        /// <summary>
        /// Always returns true with an empty message; CloseComm is only called when a port is
        /// recorded as open.
        /// </summary>
        public bool Close(out string message)
        {
            message = string.Empty;
            if (this._portNum != 0)
            {
                DefaultCardReader.CloseComm();
                this._portNum = 0;
            }
            return true;
        }

        [DllImport("termb.dll", EntryPoint="CloseComm", SetLastError=true)]
        private static extern int CloseComm();
        /// <summary>
        /// Takes the first eight characters as yyyyMMdd and inserts dashes before parsing, e.g.
        /// "20150312" becomes "2015-03-12"; a string shorter than eight characters makes Substring
        /// throw.
        /// </summary>
        private DateTime GetDate(string dateString)
        {
            string isoDate = dateString.Substring(0, 4) + "-" + dateString.Substring(4, 2) + "-" + dateString.Substring(6, 2);
            return DateTime.Parse(isoDate);
        }

        /// <summary>
        /// Decodes UTF-16 little-endian bytes, so every two bytes yield one character, then strips
        /// NUL characters from both ends; spaces are kept.
        /// </summary>
        private string GetString(byte[] byteArray)
        {
            return Encoding.Unicode.GetString(byteArray).Trim(new char[1]);
        }

        /// <summary>
        /// Reads the fields in a fixed order with fixed byte widths; because each is UTF-16, the
        /// widths halve to character counts, e.g. 30 bytes give a 15-character name and 16 bytes
        /// give the 8-character yyyyMMdd dates. A short or malformed field makes one of the parses
        /// below throw.
        /// </summary>
        private CardInfo ParseCardInfo()
        {
            FileStream fileStream = new FileStream("wz.txt", FileMode.Open, FileAccess.Read);
            BinaryReader reader = new BinaryReader(fileStream);
            byte[] nameBytes = reader.ReadBytes(30);
            byte[] genderBytes = reader.ReadBytes(2);
            byte[] nationBytes = reader.ReadBytes(4);
            byte[] birthdayBytes = reader.ReadBytes(0x10);
            byte[] addressBytes = reader.ReadBytes(70);
            byte[] idNumberBytes = reader.ReadBytes(0x24);
            byte[] authInstitutionBytes = reader.ReadBytes(30);
            byte[] validFromBytes = reader.ReadBytes(0x10);
            byte[] validToBytes = reader.ReadBytes(0x10);
            byte[] latestAddressBytes = reader.ReadBytes(70);
            reader.Close();
            fileStream.Close();
            CardInfo info = new CardInfo();
            info.Name = this.GetString(nameBytes);
            // Gender is a single character; anything other than "1" or "2", including an empty
            // field, becomes Unknown.
            switch (this.GetString(genderBytes))
            {
                case "1":
                    info.Gender = SexCode.Male;
                    break;

                case "2":
                    info.Gender = SexCode.Female;
                    break;

                default:
                    info.Gender = SexCode.Unknown;
                    break;
            }
            // int.Parse throws on a non-numeric code, and the enum cast accepts any integer, even
            // one with no named Nation member.
            info.Nation = (Nation) int.Parse(this.GetString(nationBytes));
            info.Birthday = this.GetDate(this.GetString(birthdayBytes));
            info.Address = this.GetString(addressBytes);
            info.IDNumber = this.GetString(idNumberBytes);
            info.AuthInstitution = this.GetString(authInstitutionBytes);
            info.ValidFrom = this.GetDate(this.GetString(validFromBytes));
            string validTo = this.GetString(validToBytes);
            // A valid-to field that is two characters long after trimming is stored as
            // DateTime.MaxValue instead of being parsed as a date.
            if (validTo.Trim().Length == 2)
            {
                info.ValidTo = DateTime.MaxValue;
            }
            else
            {
                info.ValidTo = this.GetDate(validTo);
            }
            info.LatestAddress = this.GetString(latestAddressBytes);
            // The photo is named after the ID number and Copy overwrites, so reading the same card
            // again replaces its earlier backup.
            string photoPath = Path.Combine(this._photoBackupPath, info.IDNumber + ".bmp");
            File.Copy("zp.bmp", photoPath, true);
            FileStream photoStream = new FileStream(photoPath, FileMode.Open);
            // The image is copied into an independent bitmap, so the stream is closed once it is
            // built; GDI+ expects the stream of an image loaded from a stream to stay open while
            // that image is used.
            using (Image loadedPhoto = Image.FromStream(photoStream))
            {
                info.Photo = new Bitmap(loadedPhoto);
            }
            photoStream.Close();
            return info;
        }

        /// <summary>
        /// Creates the backup folder first so that ParseCardInfo's copy has a destination; a zero
        /// port from InitCommExt reports failure and leaves _portNum at zero.
        /// </summary>
        public bool Open(out string message)
        {
            message = string.Empty;
            if (!Directory.Exists(this._photoBackupPath))
            {
                Directory.CreateDirectory(this._photoBackupPath);
            }
            this._portNum = DefaultCardReader.InitCommExt();
            if (this._portNum == 0)
            {
                message = "打开串口失败!";
                return false;
            }
            return true;
        }

        public bool Read(out CardInfo cardInfo, out string message)
        {
            message = string.Empty;
            cardInfo = null;
            // The port is opened only when none is recorded, so repeated reads reuse the same port
            // until Close.
            if ((this._portNum == 0) && !this.Open(out message))
            {
                return false;
            }
            // An authentication failure returns false without setting a message.
            if (1 != DefaultCardReader.Authenticate())
            {
                return false;
            }
            // Only return code 1 counts as success. Each known non-success code gets its own
            // message, any other code gets a generic one, and in none of these cases are the card
            // files parsed.
            int returnCode = DefaultCardReader.Read_Content(this._readType);
            if (returnCode != 1)
            {
                switch (returnCode)
                {
                    case 0:
                        message = "读卡错误";
                        break;

                    case 2:
                        message = "没有最新住址信息";
                        break;

                    case -1:
                        message = "相片解码错误";
                        break;

                    case -2:
                        message = "wlt文件后缀错误";
                        break;

                    case -3:
                        message = "wlt文件打开错误";
                        break;

                    case -4:
                        message = "wlt文件格式错误";
                        break;

                    case -5:
                        message = "软件未授权";
                        break;

                    case -11:
                        message = "无效参数";
                        break;

                    default:
                        message = "读卡失败";
                        break;
                }
                return false;
            }
            cardInfo = this.ParseCardInfo();
            return true;
        }

        [DllImport("termb.dll", EntryPoint="Read_Content", SetLastError=true)]
        private static extern int Read_Content(int active);
        [DllImport("termb.dll", EntryPoint="Authenticate", SetLastError=true)]
        private static extern int Authenticate();
        [DllImport("termb.dll", EntryPoint="InitCommExt", SetLastError=true)]
        private static extern int InitCommExt();
    }
}
