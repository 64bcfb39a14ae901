/*
 * One program option, as an id and a value, both strings.
 */
namespace EBS_Standard_Library
{
    public class ProgramOption
    {
        public string optionid { get; set; }
        public string value { get; set; }
    }
}
