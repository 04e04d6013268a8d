/*
 * Reads and writes objects as XML with XmlSerializer, using UTF-8 without a byte order mark for
 * files. Every method catches all exceptions, so a failure shows only as the returned init value
 * or false.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace CmdCommon
{
    class Utility
    {
        /// <summary>
        /// On any failure the init value is returned.
        /// </summary>
        public static TYPE LoadXML<TYPE>(string file, TYPE init)
        {
            // init comes back whenever opening, reading or deserializing throws, including when
            // the file is missing.
            var result = init;
            try
            {
                var Serializer = new XmlSerializer(typeof(TYPE));
                using var Reader = new StreamReader(file, new UTF8Encoding(false));
                result = (TYPE)Serializer.Deserialize(Reader);
                Reader.Close();
            }
            catch { }
            return result;
        }

        public static bool LoadXML<TYPE>(string file, ref TYPE value)
        {
            var result = false;
            try
            {
                var Serializer = new XmlSerializer(typeof(TYPE));
                using var Reader = new StreamReader(file, new UTF8Encoding(false));
                // value is assigned only after Deserialize succeeds, so on failure the caller's
                // value is unchanged.
                value = (TYPE)Serializer.Deserialize(Reader);
                Reader.Close();
                result = true;
            }
            catch { }
            return result;
        }

        public static bool SaveXML<TYPE>(string file, TYPE value)
        {
            var result = false;
            try
            {
                var Serializer = new XmlSerializer(typeof(TYPE));
                // An existing file is overwritten rather than appended to.
                using var Writer = new StreamWriter(file, false, new UTF8Encoding(false));
                Serializer.Serialize(Writer, value);
                Writer.Close();
                result = true;
            }
            catch { }
            return result;
        }

        public static bool StdoutXML<TYPE>(TYPE value)
        {
            var result = false;
            try
            {
                var Serializer = new XmlSerializer(typeof(TYPE));
                // The writer uses UTF-8, and closing it also closes this standard output stream.
                var Writer = new StreamWriter(Console.OpenStandardOutput());
                Serializer.Serialize(Writer, value);
                Writer.Close();
                result = true;
            }
            catch { }
            return result;
        }
    }
}
