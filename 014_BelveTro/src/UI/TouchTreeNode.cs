/*
 * Tree node with text, a link to its parent and a collection of children. For a virtual node, each
 * read of Nodes first asks the OnGetNodeChildData subscribers to fill or replace the children.
 */
namespace BelveTro.UI
{
	public class TouchTreeNode
	{
		private string _text;
		private bool _virtual;
		private TouchTreeNodeCollection _nodes;
		private TouchTreeNode _parent;

		public TouchTreeNode(TouchTreeNode parent, string text, bool virtualNode)
		{
			_parent = parent;
			_nodes = new TouchTreeNodeCollection();
			_text = text;
			_virtual = virtualNode;
		}

		public TouchTreeNode(TouchTreeNode parent, string text) : this(parent, text, false)
		{ }

		public TouchTreeNode(TouchTreeNode parent) : this(parent, "")
		{ }

		public string Text
		{
			get
			{
				return _text;
			}
			set
			{
				_text = value;
			}
		}

		/// <summary>
		/// The collection is passed by ref, so a handler may swap in a whole new collection.
		/// </summary>
		public delegate void GetNodeChildData(TouchTreeNode node, ref TouchTreeNodeCollection childNodes);
		public event GetNodeChildData OnGetNodeChildData;

		public bool Virtual
		{
			get
			{
				return _virtual;
			}
			set
			{
				_virtual = value;
			}
		}
		public TouchTreeNodeCollection Nodes
		{
			get
			{
				if (_virtual && OnGetNodeChildData != null)
					OnGetNodeChildData(this, ref _nodes);
				return _nodes;
			}
		}

		/// <summary>
		/// Walks up the parent links, prepending each ancestor's text. Example: root "a", child
		/// "b", grandchild "c" with "/" gives "a/b/c".
		/// </summary>
		public string GetFullPath(string separator)
		{
			TouchTreeNode t = this;
			string s = _text;
			for(;t.Parent != null;t = t.Parent)
				s = t.Parent.Text + separator + s; 
			return s;

		}
		public TouchTreeNode Parent
		{
			get { return _parent; }
		}

	}
}
