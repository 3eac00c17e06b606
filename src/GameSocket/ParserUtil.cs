/*
 * Declares an empty parsing helper class with only a parameterless constructor.
 */
using LitJson;

namespace GameSocket
{
    //======================================解析工具类=====================================
    public class ParserUtil
    {
        public ParserUtil()
        {
        }
    }
}
