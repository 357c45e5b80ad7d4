namespace XBSlink.Android
{
    /// <summary>
    /// A cloud as the engine lists it: its name, its node count and maximum, and whether a password
    /// guards it.
    /// </summary>
    public class xbs_cloud
    {
        public string name;
        public int node_count;
        public int max_nodes;
        public bool is_private;

        public xbs_cloud(string name, int node_count, int max_nodes, bool is_private)
        {
            this.name = name;
            this.node_count = node_count;
            this.max_nodes = max_nodes;
            this.is_private = is_private;
        }
    }
}
