/*
 * Provides two unrelated URL encoders. EncodeUrl only swaps each space for "%20" and leaves every
 * other character as it is. The UrlEncode family first turns the string into bytes, using UTF-8
 * unless another encoding is passed. UrlEncodeBytesToBytesInternal then writes each byte that
 * IsSafe accepts unchanged, writes a space as '+', and writes every other byte as '%' plus two
 * lowercase hex digits.
 */
using System;
using System.Text;

namespace Kingdee.Erp.Base.Workflow.Common
{
	/// <summary>
	/// Title: Text Utility
	/// </summary>	
	public class TextUtil
	{
		public TextUtil() {}

		public static string EncodeUrl(string url)
		{
			// With no space present, the same string instance is returned.
			if (url.IndexOf(' ') < 0)
			{
				return url;
			}

			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < url.Length; i++) 
			{
				if (url.ToCharArray()[i] != ' ') 
				{
					sb.Append(url.ToCharArray()[i]);
				}
				else 
				{
					sb.Append("%20");
				}
			}
			return sb.ToString();
		}

		public static string UrlEncode(string str) 
		{
			if (str == null)
			{
				return null;
			}
			return UrlEncode(str, Encoding.UTF8);
		}

		public static string UrlEncode(string str, Encoding e) 
		{
			if (str == null)
			{
				return null;
			}
			return Encoding.ASCII.GetString(UrlEncodeToBytes(str, e));
		}

		public static byte[] UrlEncodeToBytes(string str, Encoding e)
		{
			if (str == null)
			{
				return null;
			}
			byte[] bytes = e.GetBytes(str);
			return UrlEncodeBytesToBytesInternal(bytes, 0, bytes.Length, false);
		}

		static private byte[] UrlEncodeBytesToBytesInternal(byte[] bytes, int offset, int count, bool alwaysCreateReturnValue)
		{
			char c;
			byte[] buffer;
			byte b;
			char ch;
			int spaceCount = 0;
			int unsafeCount = 0;
			for (int i = 0; i < count; i++)
			{
				// Each byte is tested as a char, so a byte of 0x80 or above is never a letter or
				// digit and is always escaped.
				c = (char) bytes[offset + i];
				if (c == ' ')
				{
					spaceCount++;
				}
				else if (!IsSafe(c))
				{
					unsafeCount++;
				}
			}
			if (!alwaysCreateReturnValue && (spaceCount == 0) && (unsafeCount == 0))
			{
				return bytes;
			}
			// Spaces keep one byte as '+', and each escaped byte grows from one to three. For
			// example, "a b/c" is 5 bytes with 1 escaped, giving 7 bytes: "a+b%2fc".
			buffer = new byte[count + (unsafeCount * 2)];
			int writeIndex = 0;
			for (int j = 0; j < count; j++)
			{
				b = bytes[offset + j];
				ch = (char) b;
				if (IsSafe(ch))
				{
					buffer[writeIndex++] = b;
				}
				else if (ch == ' ')
				{
					buffer[writeIndex++] = 0x2b;
				}
				else
				{
					buffer[writeIndex++] = 0x25;
					buffer[writeIndex++] = (byte) IntToHex((b >> 4) & 15);
					buffer[writeIndex++] = (byte) IntToHex(b & 15);
				}
			}
			return buffer;
		}

		static private bool IsSafe(char ch)
		{
			// Accepts ASCII letters, digits and the eight listed punctuation marks, and rejects
			// everything else, including the space.
			if ((((ch < 'a') || (ch > 'z')) && ((ch < 'A') || (ch > 'Z'))) && ((ch < '0') || (ch > '9')))
			{
				switch (ch)
				{
					case '\'':
					case '(':
					case ')':
					case '*':
					case '-':
					case '.':
					case '_':
					case '!':
						break;
					default:
						return false;
				}
			}
			return true;
		}

		static private char IntToHex(int n)
		{
			if (n <= 9)
			{
				// 0x30 is '0' and 0x61 is 'a', so 10..15 become 'a'..'f'.
				return (char) (n + 0x30);
			}
			return (char) ((n - 10) + 0x61);
		}
	}
}
