/*
 * Converts text to and from a one-byte-per-character code. Cyrillic capitals U+0410–U+042F map to
 * 0x80–0x9F, small letters U+0430–U+044F map to 0xA0–0xBF, and all other values go through the
 * ASCII encoding. Because the mapping is one-to-one, the count methods return their input and
 * GetBytes/GetChars fill exactly that many positions.
 */
using System.Text;

namespace BrameNia.Utils
{
    /// <summary>
    /// Cyrillic BG (Windows)
    /// </summary>
    public class EncodingCP856 : Encoding
    {
        public override int CodePage
        {
            get
            {
                return 856;
            }
        }

        public override string EncodingName
        {
            get
            {
                return "Cyrillic BG (Windows)";
            }
        }
        public override int GetByteCount(char[] chars, int index, int count)
        {
            // The contents of chars are not inspected, since every char produces exactly one byte.
            return count;
        }

        public override int GetBytes(char[] chars, int charIndex, int charCount,
                                     byte[] bytes, int byteIndex)
        {
            int index;
            for (index = 0; index < charCount; index++)
            {
                // The caller's bytes array must have charCount free slots from byteIndex onward,
                // which is the size GetByteCount reports.
                bytes[byteIndex + index] = ByteForChar(chars[charIndex + index]);
            }
            return index;
        }

        private static byte ByteForChar(char c)
        {
            int unicodeValue = c;
            int lowerBound = 0x0410;
            int upperBound = 0x042F;

            if (unicodeValue >= lowerBound && unicodeValue <= upperBound)
            {//`А` to `Я` in Russian.
                int codeDiff = unicodeValue - lowerBound;
                // For example, 'Б' (U+0411) gives codeDiff 1, which becomes byte 0x81.
                return (byte)(0x80 + codeDiff);
            }
            
            lowerBound = 0x0430;
            upperBound = 0x044F;
            
            if (unicodeValue >= lowerBound && unicodeValue <= upperBound)
            {//`а` to `я` in Russian.
                int codeDiff = unicodeValue - lowerBound;
                // For example, 'я' (U+044F) gives codeDiff 31, which becomes byte 0xBF.
                return (byte)(0xA0 + codeDiff);
            }
            
            // Characters outside both ranges that are not ASCII, such as 'Ё', get whatever
            // replacement byte Encoding.ASCII emits.
            return Encoding.ASCII.GetBytes(new[] { c })[0];
        }

        public override int GetCharCount(byte[] bytes, int index, int count)
        {
            return count;
        }

        public override int GetChars(byte[] bytes, int byteIndex, int byteCount,
                                     char[] chars, int charIndex)
        {
            int index;
            for (index = 0; index < byteCount; index++)
            {
                chars[charIndex + index] = CharForByte(bytes[byteIndex + index]);
            }
            return index;
        }

        private static char CharForByte(byte b)
        {
            if (b >= 0x80 && b <= 0x9F)
            {//`А` to `Я` in Russian.
                int codeDiff = b - 0x80;
                // For example, byte 0x9F gives 'А' + 31, which is 'Я'.
                return (char)('А' + codeDiff);
            }
            if (b >= 0xA0 && b <= 0xBF)
            {//`а` to `я` in Russian.
                int codeDiff = b - 0xA0;
                return (char)('а' + codeDiff);
            }
            
            // Bytes 0xC0–0xFF are in neither range, so the ASCII decoder turns them into its
            // replacement character.
            return Encoding.ASCII.GetChars(new[] { b })[0];
        }

        // One byte for each char and one char for each byte.
        public override int GetMaxByteCount(int charCount)
        {
            return charCount;
        }

        public override int GetMaxCharCount(int byteCount)
        {
            return byteCount;
        }
    }

}
