/*
 * Converts objects of any XmlSerializer-compatible type to and from XML, either through a file
 * (Write, Read) or through a UTF-8 string (GetText, GetInstance). Each method creates a fresh
 * XmlSerializer for T and catches every exception, so nothing is thrown to the caller: the readers
 * return default(T), GetText returns an empty string and Write returns without reporting anything.
 * Read reads back what Write produced, and GetInstance reads back what GetText produced.
 */
namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    using System.IO;
    using System.Text;
    using System.Xml.Serialization;

    public class CustomXmlSerializer
    {
        /// <summary>
        /// 設定情報の取得
        /// </summary>
        /// <returns>設定情報クラス</returns>
        public T Read<T>(string configurationFilePath = null)
        {
            T configuration;

            // A null or missing path, an unreadable file, or XML that does not match T all give
            // default(T), so callers cannot tell these cases apart; the path defaults to null, so
            // calling Read without one always ends this way.
            try
            {
                using (var sr = new StreamReader(configurationFilePath))
                {
                    var xmlSerializer = new XmlSerializer(typeof(T));
                    configuration = (T)xmlSerializer.Deserialize(sr);
                }
            }
            catch
            {
                configuration = default(T);
            }

            return configuration;
        }

        /// <summary>
        /// 設定情報の保存
        /// </summary>
        public void Write<T>(string outputFilePath, T instance)
        {
            try
            {
                // Parent folders are created first; a bare file name gives an empty directory
                // name, which skips the creation.
                string directoryPath = Path.GetDirectoryName(outputFilePath);
                if (false == string.IsNullOrEmpty(directoryPath) && false == Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }

                // Passing false overwrites an existing file instead of appending to it.
                using (var sw = new StreamWriter(outputFilePath, false, Encoding.UTF8))
                {
                    var xmlSerializer = new XmlSerializer(typeof(T));
                    xmlSerializer.Serialize(sw, instance);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// インスタンスをXMLテキスト化
        /// </summary>
        public string GetText<T>(T input)
        {
            string xmlText = string.Empty;

            try
            {
                var xmlSerializer = new XmlSerializer(typeof(T));

                using (MemoryStream ms = new MemoryStream())
                {
                    xmlSerializer.Serialize(ms, input);
                    xmlText = Encoding.UTF8.GetString(ms.ToArray());
                }
            }
            catch
            {
            }

            return xmlText;
        }

        /// <summary>
        /// XMLテキストからインスタンスの作成
        /// </summary>
        public T GetInstance<T>(string xmlText)
        {
            try
            {
                var xmlSerializer = new XmlSerializer(typeof(T));

                using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(xmlText)))
                {
                    return (T)xmlSerializer.Deserialize(ms);
                }
            }
            catch
            {
            }

            // Reached on any failure, including a null xmlText.
            return default(T);
        }
    }
}
