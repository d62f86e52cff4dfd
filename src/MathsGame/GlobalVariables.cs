/*
 * Holds one static flag, canPlay, which starts true and keeps its value for the life of the
 * process.
 */
namespace _2012.MathsGame
{
    public class GlobalVariables
    {
        public static bool canPlay = true;
    }
}
