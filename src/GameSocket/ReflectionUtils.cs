/*
 * Declares an empty reflection helper class with only a parameterless constructor.
 */
namespace GameSocket
{
    //反射工具类
    public class ReflectionUtils
    {
        public ReflectionUtils()
        {
        }
    }
}
