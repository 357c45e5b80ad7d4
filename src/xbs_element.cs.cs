/*
 * Holds a pair of strings; the parameterless constructor leaves both null until the properties are
 * set.
 */
namespace XBSlink.Android
{
    public class xbs_element
    {
        public xbs_element() 
        {
        }

        public xbs_element(string first, string second)
        {
            this.first_value = first;
            this.second_value = second;
        }

        public string first_value { get; set; }
        public string second_value { get; set; }
    }
}
