// Stand-in for Ext.Net's server-side tree nodes: a node tree written out as the JSON the Ext tree panel loads.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

namespace Ext.Net
{
    public class ConfigItem
    {
        /// <summary>A custom attribute; its value is a script literal, written as it is.</summary>
        public ConfigItem(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
    }

    public class TreeNode
    {
        public TreeNode()
        {
            Nodes = new TreeNodeCollection();
            CustomAttributes = new List<ConfigItem>();
        }

        public string NodeID { get; set; }
        public string Text { get; set; }
        public string IconCls { get; set; }
        public bool Leaf { get; set; }
        public List<ConfigItem> CustomAttributes { get; private set; }
        public TreeNodeCollection Nodes { get; private set; }

        internal void Write(StringBuilder sb)
        {
            sb.Append("{\"id\":").Append(JsonConvert.ToString(NodeID)).Append(",\"text\":").Append(JsonConvert.ToString(Text));
            if (IconCls != null) sb.Append(",\"iconCls\":").Append(JsonConvert.ToString(IconCls));
            sb.Append(",\"leaf\":").Append(Leaf ? "true" : "false");
            foreach (ConfigItem item in CustomAttributes) sb.Append(",\"").Append(item.Name).Append("\":").Append(item.Value);
            if (Nodes.Count > 0) sb.Append(",\"children\":").Append(Nodes.ToJson());
            sb.Append('}');
        }
    }

    public class TreeNodeCollection : List<TreeNode>
    {
        public string ToJson()
        {
            StringBuilder sb = new StringBuilder("[");
            for (int i = 0; i < Count; i++)
            {
                if (i > 0) sb.Append(',');
                this[i].Write(sb);
            }
            return sb.Append(']').ToString();
        }
    }
}
