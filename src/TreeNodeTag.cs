/*
 * Plain data for an app menu tree node; it has no behaviour.
 */
namespace Welneza
{
    /// <summary>
    /// 应用菜单节点的附加信息
    /// </summary>
    public class TreeNodeTag
    {
        public string Text;
        public string Link;
        public string Target;
        public TreeNodeTagType NodeType;
    }
}
