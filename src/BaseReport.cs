/*
 * Holds one NodeData tree for a report; the constructor starts it with an empty root node.
 */
namespace Pas_Stat
{
    public class BaseReport
    {
        private NodeData _nodeData;

        public BaseReport()
        {
            this._nodeData = new NodeData();
        }


        public NodeData nodeData
        {
            set { this._nodeData = value; }
            get { return this._nodeData; }
        }
    }
}
