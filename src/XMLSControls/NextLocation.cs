/*
 * Plain data naming a next address; it has no behaviour.
 */
namespace XMLSControls
{
    /// <summary>
    /// 下一个地址
    /// </summary>
    public class NextLocation
    {
        public string Url;
        public string Domain;
        public string Text;
    }
}
