/*
 * Keeps one public static int, timeAdj, shared by the whole process; it reads 0 until some code
 * sets it.
 */
namespace ERS_Model
{
    public class GlobalVariables
    {
        public static int timeAdj;
    }
}
