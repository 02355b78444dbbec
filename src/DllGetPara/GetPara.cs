using System.IO;

namespace DllGetPara
{
    public class GetPara
    {
        /// <summary>
        /// The folder debug under the current directory, made when missing.
        /// </summary>
        public static string getDebugDir()
        {
            return Directory.CreateDirectory(Path.Combine(Directory.GetCurrentDirectory(), "debug")).FullName;
        }
    }
}
