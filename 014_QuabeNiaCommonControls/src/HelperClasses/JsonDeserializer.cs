using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace QuabeNia.CommonControls.HelperClasses
{
    public class JsonDeserializer<T>
    {
        /// <summary>
        /// Deserialize Json From Url.
        /// </summary>
        public static T DeserializeJsonFromUrl(string url)
        {
            using (var webClient = new WebClient())
            {
                // Download errors are not caught here and reach the caller.
                var data = webClient.DownloadData(url);
                // Always decoded as UTF-8, whatever charset the server sends.
                var json = Encoding.UTF8.GetString(data);
                try
                {
                    return JsonConvert.DeserializeObject<T>(json);
                }
                catch (Exception)
                {
                    return default(T) ;
                }
                
            }
        }

        /// <summary>
        /// Deserialize Json From Path.
        /// </summary>
        public static List<T> DeserializeJsonFromPathList(string path)
        {
            // File and parse errors throw here, unlike DeserializeJson.
            return JsonConvert.DeserializeObject<List<T>>(File.ReadAllText(path));
        }
        /// <summary>
        /// Deserialize Json From Path.
        /// </summary>
        public static T DeserializeJsonFromPath(string path)
        {
            // Read and parse errors throw here too.
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
        }
        
        
        /// <summary>
        /// Deserialize Json.
        /// </summary>
        public static T DeserializeJson(string json)
        {
            try
            {
                // Any parse failure gives default(T), so bad input looks the same as JSON null.
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch
            {
                return default(T);
            }

        }

        /// <summary>
        /// Serialize Json.
        /// </summary>
        public static string Serialize(object value)
        {
            try
            {
                // Returns null if serialization throws.
                return JsonConvert.SerializeObject(value);
            }
            catch
            {
                return null;
            }
        }
    }
}
