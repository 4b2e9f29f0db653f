/*
 * Shows one level of a TouchTreeNode tree as a horizontal row of parent items, with each parent's
 * children stacked in a column below it, and lets the user move a selection with the arrow keys,
 * Return, Back or mouse clicks. The selection state is _rootNodes (the row being shown),
 * _rootParentNode (the node whose children form that row), _rootIndexSelected and
 * _verticalIndexSelected, where -1 means the parent item itself is selected. Selection changes go
 * through MoveAndInvalidate, which retargets two movers for horizontal centring and vertical
 * scrolling and starts a 25 ms timer that repaints until they settle. OnPaint lays out the row
 * from measured node widths and draws items from three-part skin bitmaps over a nine-part tiled
 * background. After Descend or Ascend, OnPaint slides items from their remembered positions to
 * their new ones. Insert events from every hooked collection, and clear or remove events from the
 * shown row, trigger a relayout.
 */
namespace BelveTro.UI
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.Diagnostics;

    using BelveTro.Common;

    /// <summary>
    /// Summary description for TouchTreeView.
    /// </summary>
    public class TouchTreeView : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Holds the two movers created in InitializeComponent, so Dispose releases them through
        /// this container.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Drives the animation. Its SynchronizingObject is the control, so Elapsed is raised on
        /// the UI thread, and the handler can call Invalidate and read layout state directly.
        /// </summary>
        private System.Timers.Timer timer;

        /// <summary>
        /// Runs every 25 ms while the timer is enabled. As long as either mover reports movement or
        /// the item slide is active, it asks for another paint. Otherwise it stops the timer until
        /// MoveAndInvalidate or StartNodeAnimation starts it again.
        /// </summary>
        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The single | makes both movers advance on every tick; with || the vertical mover
            // would stand still whenever the horizontal one was moving. _nodesInAnimation keeps
            // ticks coming because item positions are stepped inside OnPaint, not here.
            if (horizontalMover.Move() | verticalMover.Move() || _nodesInAnimation)
            {
                Invalidate();
            }
            else
            {
                timer.Stop();
            }
        }

        /// <summary>
        /// Its CurrentPosition is the x coordinate, in row space, that OnPaint places at the
        /// control's horizontal center. Its target comes from GetSelectedCenterHorizontal.
        /// </summary>
        private BelveTro.Common.AcceleratedMover horizontalMover;
        /// <summary>
        /// Its CurrentPosition is how many pixels the child columns are scrolled up. Its target
        /// comes from GetVerticalPictureOffset, and mouse hit testing reads it as well.
        /// </summary>
        private BelveTro.Common.AcceleratedMover verticalMover;
        /// <summary>
        /// The collection drawn as the top row: _nodes at the top level, or the Nodes of
        /// _rootParentNode after Descend. Collection events are compared against it by reference to
        /// decide whether the row itself changed.
        /// </summary>
        private TouchTreeNodeCollection _rootNodes;
        /// <summary>
        /// Owner of _rootNodes, or null while the top-level collection is shown. Ascend climbs
        /// through it and stops at null.
        /// </summary>
        private TouchTreeNode _rootParentNode;

        /// <summary>
        /// The control's top-level collection. It is created once in the constructor and never
        /// replaced, so the handlers attached to it stay valid for the control's lifetime.
        /// </summary>
        private TouchTreeNodeCollection _nodes;

        /// <summary>
        /// Index into _rootNodes of the selected parent item. Most methods index with it directly,
        /// so it must be in range whenever _rootNodes is non-empty.
        /// </summary>
        private int _rootIndexSelected;
        /// <summary>
        /// -1 when the parent item itself is selected, otherwise an index into the selected
        /// parent's child list.
        /// </summary>
        private int _verticalIndexSelected;

        /// <summary>
        /// Skin bitmaps come in left, back, right triples: DrawItem draws left at the item's left
        /// edge, tiles back across the middle and puts right at the right edge. Parent triples are
        /// for the top row, column triples for children, and On/Off chooses the selected or
        /// unselected look.
        /// </summary>
        Bitmap _parentOnLeft;
        Bitmap _parentOnBack;
        Bitmap _parentOnRight;
        Bitmap _parentOffLeft;
        Bitmap _parentOffBack;
        Bitmap _parentOffRight;
        Bitmap _columnOnLeft;
        Bitmap _columnOnBack;
        Bitmap _columnOnRight;
        Bitmap _columnOffLeft;
        Bitmap _columnOffBack;
        Bitmap _columnOffRight;

        /// <summary>
        /// Triple for the selected child. SelectedBack also fixes ItemHeight, and SelectedLeft plus
        /// SelectedRight set the minimum item width in GetNodeWidth.
        /// </summary>
        Bitmap _selectedLeft;
        Bitmap _selectedBack;
        Bitmap _selectedRight;

        /// <summary>
        /// Widths and heights of the background border tiles, copied when those tiles are assigned.
        /// OnPaint shrinks the clip by them and places the top row at _marginTop.
        /// </summary>
        int _marginLeft;
        int _marginRight;
        int _marginTop;
        int _marginBottom;

        /// <summary>
        /// Nine background pieces (four corners, four edge tiles and a center tile) assembled by
        /// DrawTiledBackground. All nine must be set before the first paint, because their sizes
        /// are read there.
        /// </summary>
        Bitmap _topLeft;
        Bitmap _top;
        Bitmap _topRight;
        Bitmap _left;
        Bitmap _back;
        Bitmap _right;
        Bitmap _bottomLeft;
        Bitmap _bottom;
        Bitmap _bottomRight;

        /// <summary>
        /// These colors go into cached item bitmaps, so their setters discard _itemCache. The
        /// skinned cache key contains no color, so without that reset the old colors would stay on
        /// screen.
        /// </summary>
        Color _BorderColorVerticalSelected = Color.Red;
        Color _borderColorChild = Color.Aqua;
        Color _textColorChild = Color.White;
        Color _backgroundColorTop = Color.MidnightBlue;
        Color _backgroundColorBottom = Color.DarkSlateBlue;

        /// <summary>
        /// Maps a string key, built from text, width and either item type or border color, to a
        /// prerendered Bitmap. It is replaced with a fresh Hashtable whenever something that
        /// changes item appearance is set.
        /// </summary>
        Hashtable _itemCache = new Hashtable();
        /// <summary>
        /// Hash of the prerendered nodes
        /// key value is node name
        /// </summary>

        Hashtable _itemPosition = new Hashtable();
        /// <summary>
        /// pairs:
        /// node : PointMover 
        /// so we know where was node drawed
        /// and where should be drawd
        /// </summary>
        class NodeGfxData
        {
            /// <summary>
            /// Where the item was last drawn and where it is heading, in control coordinates.
            /// </summary>
            public PointMover _nodePointMover;
            /// <summary>
            /// The item's last drawn width, stepped toward its width in the new layout.
            /// </summary>
            public AcceleratedMover _widthMover;
        }

        /// <summary>
        /// Width per TouchTreeNode as computed by GetNodeWidth. InvalidateNodeWidth drops single
        /// entries and InvalidateNodeWidths drops them all. GetRootNodeIndex reads this table
        /// without computing missing entries.
        /// </summary>
        Hashtable _nodeWidths;
        /// <summary>
        /// One row height shared by parents and children. It is set from SelectedBack's height.
        /// </summary>
        int _itemHeight;
        /// <summary>
        /// The whole background at the current control size. It is built on first paint and dropped
        /// on resize.
        /// </summary>
        Bitmap _cachedBackground;
        /// <summary>
        /// Read only by the rectangle-style DrawItem overload, and only for items flagged as
        /// children.
        /// </summary>
        bool _caching;

        /// <summary>
        /// True from Descend or Ascend until a paint in which no remembered item moved. While it is
        /// set, OnPaint animates items from _itemPosition instead of drawing them in place.
        /// </summary>
        bool _nodesInAnimation;


        #region Constructors
        /// <summary>
        /// Creates the top-level collection and its change handlers, sets the paint styles and
        /// default colors, and selects the first top-level item with no child selected.
        /// </summary>
        public TouchTreeView()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            _nodes = new TouchTreeNodeCollection();
            // These handlers are where the whole tree gets hooked: _nodes_Inserted attaches the
            // same three handlers to the child collection of every node it sees inserted.
            _nodes.Cleared += new CollectionWithEvents.CollectionClear(_nodes_Cleared);
            _nodes.Inserted += new CollectionWithEvents.CollectionChange(_nodes_Inserted);
            _nodes.Removed += new CollectionWithEvents.CollectionChange(_nodes_Removed);

            // enables double buffering of the control
            SetStyle(ControlStyles.UserPaint |
                ControlStyles.Opaque |
                ControlStyles.ResizeRedraw |
                ControlStyles.Selectable |
                ControlStyles.UserMouse |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);

            // Start at the top level with no owner. Ascend treats a null owner as "already at the
            // top".
            _rootNodes = _nodes;
            _rootParentNode = null;

            // Inset for text inside each item and padding on both sides in GetNodeWidth.
            _borderWidth = 2;

            _textColor = Color.White;
            _borderColor = Color.Lime;
            _backgroundColor = Color.Black;
            _nodeWidths = new Hashtable();

            _rootIndexSelected = 0;
            // The parent item in the row starts selected, not one of its children.
            _verticalIndexSelected = -1;
        }

        /// <summary>
        /// TouchTreeNode
        /// </summary>
        public TouchTreeNode RootParentNode
        {
            // Null while the top-level row is shown.
            get
            {
                return _rootParentNode;
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on explicit disposal; base.Dispose runs in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer = new System.Timers.Timer();
            this.horizontalMover = new BelveTro.Common.AcceleratedMover(this.components);
            this.verticalMover = new BelveTro.Common.AcceleratedMover(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.timer)).BeginInit();
            this.timer.Enabled = true;
            this.timer.Interval = 25;
            this.timer.SynchronizingObject = this;
            this.timer.Elapsed += new System.Timers.ElapsedEventHandler(this.timer_Elapsed);
            // 
            // horizontalMover
            // 
            this.horizontalMover.CurrentPosition = 0;
            this.horizontalMover.TargetPosition = 0;
            // 
            // verticalMover
            // 
            this.verticalMover.CurrentPosition = 0;
            this.verticalMover.TargetPosition = 0;
            // 
            // TouchTreeView
            // 
            this.Name = "TouchTreeView";
            this.Size = new System.Drawing.Size(140, 150);
            ((System.ComponentModel.ISupportInitialize)(this.timer)).EndInit();

        }
        #endregion

        #region Nodes
        /// <summary>
        /// Collection of the top level nodes
        /// </summary>
        public TouchTreeNodeCollection Nodes
        {
            get
            {
                return (_nodes);
            }
        }

        /// <summary>
        /// Returns currently selected node or null
        /// </summary>
        public TouchTreeNode SelectedNode
        {
            // Resolves the selection against the shown row: the parent at _rootIndexSelected when
            // no child is selected, otherwise that parent's child at _verticalIndexSelected.
            get
            {
                // Returns null when the top-level collection is empty.
                if (_nodes.Count == 0)
                    return null;

                if (_verticalIndexSelected == -1)
                    return _rootNodes[_rootIndexSelected];
                else
                    return _rootNodes[_rootIndexSelected].Nodes[_verticalIndexSelected];
            }
            set
            {
                // Null is ignored. The node's sibling collection becomes the shown row and the
                // node becomes the selected parent, so choosing a deep node switches the view to
                // that node's level.
                if (value != null)
                {
                    // A top-level node: go back to the top-level row with no owner.
                    if (value.Parent == null)
                    {
                        _rootNodes = _nodes;
                        _verticalIndexSelected = -1;
                        _rootIndexSelected = _nodes.IndexOf(value);
                        _rootParentNode = null;
                    }
                    else
                    {
                        // Show the node's siblings with its parent as owner, the same state
                        // Descend would leave.
                        _rootNodes = value.Parent.Nodes;
                        _rootParentNode = value.Parent;
                        _verticalIndexSelected = -1;
                        _rootIndexSelected = _rootNodes.IndexOf(value);
                    }

                    // true because the row itself may have been replaced, so the new center and
                    // scroll go to the movers' InitialPosition instead of becoming targets to
                    // animate toward.
                    MoveAndInvalidate(true);
                }
            }
        }

        /// <summary>
        /// get index of the selected parent node
        /// or set parent as selected
        /// set index of the parent as selected
        /// </summary>
        public int RootIndexSelected
        {
            get
            {
                return _rootIndexSelected;
            }
            set
            {
                // value indexes _rootNodes with no check, so it must be in range. Setting the
                // current index again changes nothing and starts no movement.
                bool changes = false;
                if (_rootIndexSelected != value)
                {
                    changes = true;

                    // Pulls the child index back into the new column. With child 4 selected, a
                    // column of 3 children gives child 2, and a column with no children gives -1,
                    // the parent.
                    if (_rootNodes[value].Nodes.Count <= _verticalIndexSelected)
                        _verticalIndexSelected = _rootNodes[value].Nodes.Count - 1;
                }

                _rootIndexSelected = value;
                if (changes)
                {
                    // A new selection ends any slide started by Descend or Ascend, so items are
                    // drawn in place from the next paint on.
                    StopItemAnimation();
                    MoveAndInvalidate(false);
                }

            }
        }

        /// <summary>
        /// get index of the selected child node 
        /// or set is as selected
        /// 
        /// set to -1 if parent node is selected
        /// </summary>
        public int VerticalIndexSelected
        {
            get
            {
                return _verticalIndexSelected;
            }
            set
            {
                // No range check: value must be -1 or a valid child index of the selected parent,
                // as GetVerticalPictureOffset asserts.
                bool changes = false;
                if (_verticalIndexSelected != value)
                    changes = true;

                // Stored before MoveAndInvalidate so the new scroll offset is computed from the
                // new index.
                _verticalIndexSelected = value;
                if (changes)
                {
                    StopItemAnimation();
                    MoveAndInvalidate(false);
                }
                _verticalIndexSelected = value;
            }
        }

        /// <summary>
        /// Recomputes where the selected parent's center and the column scroll should be. With
        /// resetPosition the values go to the movers' InitialPosition, which is used after the row
        /// itself changed. Otherwise they become targets that the movers approach tick by tick. One
        /// step is taken at once; the timer starts only if a mover reports movement, but a repaint
        /// is requested either way.
        /// </summary>
        private void MoveAndInvalidate(bool resetPosition)
        {
            if (resetPosition)
            {
                horizontalMover.InitialPosition = GetSelectedCenterHorizontal();
                verticalMover.InitialPosition = GetVerticalPictureOffset();
            }
            else
            {
                horizontalMover.TargetPosition = GetSelectedCenterHorizontal();
                verticalMover.TargetPosition = GetVerticalPictureOffset();
            }

            // Two separate calls so each mover advances even if the other one reports movement.
            bool changeHor = horizontalMover.Move();
            bool changeVer = verticalMover.Move();
            if (changeHor | changeVer)
            {
                timer.Start();
            }
            Invalidate();
        }



        /// <summary>
        /// 1 item clockwise
        /// </summary>
        public void GoRight()
        {
            // Wraps around: with 4 items, moving right from index 3 selects index 0. Does nothing
            // on an empty row.
            if (_rootNodes.Count != 0)
            {
                if (_rootIndexSelected >= _rootNodes.Count - 1)
                {
                    RootIndexSelected = 0;
                }
                else
                {
                    // Goes through the property so the child index is clamped and the view moves.
                    this.RootIndexSelected++;
                }
            }
        }

        /// <summary>
        /// 1 item counterclockwise
        /// </summary>
        public void GoLeft()
        {
            // Mirror of GoRight: moving left from index 0 selects the last item, e.g. index 3 of
            // 4. Does nothing on an empty row.
            if (_rootNodes.Count != 0)
            {
                if (_rootIndexSelected <= 0)
                {
                    RootIndexSelected = _rootNodes.Count - 1;
                }
                else
                {
                    RootIndexSelected--;
                }
            }
        }


        /// <summary>
        /// Moves down the selected column. From the last child it wraps to the parent item (-1);
        /// from -1 the first step selects child 0. A column with no children leaves the selection
        /// unchanged.
        /// </summary>
        public void GoDown()
        {
            if (_rootNodes.Count != 0)
            {
                if (_verticalIndexSelected + 1 >= _rootNodes[_rootIndexSelected].Nodes.Count)
                {
                    if (_rootNodes[_rootIndexSelected].Nodes.Count > 0)
                        VerticalIndexSelected = -1;
                }
                else
                    VerticalIndexSelected = VerticalIndexSelected + 1;
            }
        }

        /// <summary>
        /// Mirror of GoDown: from the parent item (-1) it wraps to the last child, otherwise it
        /// moves one up, and from child 0 it reaches the parent.
        /// </summary>
        public void GoUp()
        {
            if (_rootNodes.Count != 0)
            {
                if (_verticalIndexSelected <= -1)
                {
                    if (_rootNodes[_rootIndexSelected].Nodes.Count > 0)
                        VerticalIndexSelected = _rootNodes[_rootIndexSelected].Nodes.Count - 1;
                }
                else
                    VerticalIndexSelected = VerticalIndexSelected - 1;
            }
        }


        /// <summary>
        /// Raised after Descend or Ascend has replaced the shown row.
        /// </summary>
        public delegate void RootChanged();
        public event RootChanged OnRootChanged;
        /// <summary>
        /// Passed on to every inserted node by _nodes_Inserted, so nodes can raise it themselves.
        /// </summary>
        public event TouchTreeNode.GetNodeChildData OnGetNodeChildData;

        /// <summary>
        /// select parent node
        /// </summary>
        public void Descend()
        {
            // Needs a selected child. The selected parent becomes _rootParentNode, its children
            // become the row, and the chosen child becomes the selected parent; for example, child
            // 2 of item 1 becomes item 2 of the new row. Widths are remeasured and the movers are
            // set without easing. Item sliding then starts from the positions remembered in the
            // last paint, before listeners are told.
            if (_rootNodes.Count != 0 && _verticalIndexSelected != -1)
            {
                _rootParentNode = _rootNodes[RootIndexSelected];
                _rootNodes = _rootNodes[RootIndexSelected].Nodes;
                _rootIndexSelected = _verticalIndexSelected;
                _verticalIndexSelected = -1;
                // Cached widths belong to the previous row's nodes. The new row is remeasured
                // lazily, including its children.
                InvalidateNodeWidths();
                MoveAndInvalidate(true);
                StartNodeAnimation();
                if (OnRootChanged != null)
                    OnRootChanged();
            }
        }


        /// <summary>
        /// Reverses Descend: the owner's siblings become the row, the owner becomes the selected
        /// parent, and the previously selected row item becomes the selected child. Descend
        /// followed by Ascend therefore returns to the same selection. Does nothing at the top
        /// level.
        /// </summary>
        public void Ascend()
        {
            if (_rootParentNode != null)
            {
                if (_rootParentNode.Parent == null)
                    _rootNodes = _nodes;
                else
                    _rootNodes = _rootParentNode.Parent.Nodes;

                // Saved first because the root index is overwritten next. The item's index in the
                // child row is also its index in the owner's column.
                int tmp = _rootIndexSelected;
                _rootIndexSelected = _rootNodes.IndexOf(_rootParentNode);
                _rootParentNode = _rootParentNode.Parent;
                _verticalIndexSelected = tmp;
                InvalidateNodeWidths();

                MoveAndInvalidate(true);
                StartNodeAnimation();
                if (OnRootChanged != null)
                    OnRootChanged();
            }
        }

        /// <summary>
        /// Fires for inserts into _nodes and into every child collection hooked by an earlier call,
        /// so each node passes through here once inserted. It forwards OnGetNodeChildData to the
        /// node and hooks the node's child collection with these same three handlers. It then
        /// refreshes either the row or the affected column.
        /// </summary>
        private void _nodes_Inserted(CollectionBase collection, int index, object value)
        {
            (value as TouchTreeNode).OnGetNodeChildData += OnGetNodeChildData;
            // The node's Virtual flag is saved, set to false while the child collection's events
            // are attached, and then restored.
            bool virt = (value as TouchTreeNode).Virtual;
            (value as TouchTreeNode).Virtual = false;
            (value as TouchTreeNode).Nodes.Cleared += new CollectionWithEvents.CollectionClear(_nodes_Cleared); ;
            (value as TouchTreeNode).Nodes.Inserted += new CollectionWithEvents.CollectionChange(_nodes_Inserted);
            (value as TouchTreeNode).Nodes.Removed += new CollectionWithEvents.CollectionChange(_nodes_Removed);
            (value as TouchTreeNode).Virtual = virt;

            // Compared by reference: inserts into the shown row relayout the row, and any other
            // collection is treated as a child column.
            if (collection == _rootNodes)
                this.InsertRootNode(index, value as TouchTreeNode);
            else
                InsertChildNode(collection as TouchTreeNodeCollection, index, value as TouchTreeNode);
        }


        /// <summary>
        /// Only clearing the shown row triggers a relayout; clearing other collections is ignored
        /// here.
        /// </summary>
        private void _nodes_Cleared(CollectionBase collection)
        {
            if (collection == _rootNodes)
                this.ClearRootNodes();
        }

        /// <summary>
        /// Only removals from the shown row trigger a relayout; removals elsewhere are ignored
        /// here.
        /// </summary>
        private void _nodes_Removed(CollectionBase collection, int index, object value)
        {
            if (collection == _rootNodes)
                this.RemoveRootNode(index, (TouchTreeNode)value);
        }

        /// <summary>
        /// A new row item can shift where the selected center lies, so the movers get new targets.
        /// </summary>
        private void InsertRootNode(int index, TouchTreeNode value)
        {
            MoveAndInvalidate(false);
        }

        /// <summary>
        /// Only the row item owning the changed collection loses its cached width, because a longer
        /// child text can widen its column. A collection not owned by any shown item matches
        /// nothing and only triggers the relayout.
        /// </summary>
        private void InsertChildNode(TouchTreeNodeCollection collection, int index, TouchTreeNode value)
        {
            // find matching root node
            for (int i = 0; i < _rootNodes.Count; i++)
            {
                TouchTreeNode treeNode = _rootNodes[i];
                if (treeNode.Nodes == collection)
                {
                    InvalidateNodeWidth(treeNode);
                    break;
                }
            }
            MoveAndInvalidate(false);
        }

        private void ClearRootNodes()
        {
            MoveAndInvalidate(false);
        }

        private void RemoveRootNode(int index, TouchTreeNode value)
        {
            MoveAndInvalidate(false);
        }
        #endregion

        #region Style 

        /// <summary>
        /// Every row takes the height of the selected center bitmap, so SelectedBack must be set
        /// before items are laid out.
        /// </summary>
        private void UpdateItemHeight()
        {
            ItemHeight = _selectedBack.Height;
        }


        /// <summary>
        /// bitmap of the parent on the left
        /// Category("Item bitmaps")
        /// </summary>
        [System.ComponentModel.Category("Item bitmaps")]
        public Bitmap ParentOnLeft
        {
            get
            {
                return _parentOnLeft;
            }
            // Skin setters only store the bitmap. Items already in _itemCache keep their old look
            // until the cache is replaced by another setter.
            set
            {
                _parentOnLeft = value;
            }
        }

        /// <summary>
        /// bitmap of the parent in the center
        /// Category("Item bitmaps")
        /// </summary>
        [System.ComponentModel.Category("Item bitmaps")]
        public Bitmap ParentOnBack
        {
            get
            {
                return _parentOnBack;
            }
            set
            {
                _parentOnBack = value;
            }
        }

        /// <summary>
        /// bitmap of the parent on the right
        /// Category("Item bitmaps")
        /// </summary>
        [System.ComponentModel.Category("Item bitmaps")]
        public Bitmap ParentOnRight
        {
            get
            {
                return _parentOnRight;
            }
            set
            {
                _parentOnRight = value;
            }
        }

        /// <summary>
        /// bitmap of the parent on the left
        /// Category("Item bitmaps")
        /// </summary>
        [System.ComponentModel.Category("Item bitmaps")]
        public Bitmap ParentOffLeft
        {
            get
            {
                return _parentOffLeft;
            }
            set
            {
                _parentOffLeft = value;
            }
        }

        /// <summary>
        /// bitmap of the parent in the center
        /// Category("Item bitmaps")
        /// </summary>
        [System.ComponentModel.Category("Item bitmaps")]
        public Bitmap ParentOffBack
        {
            get
            {
                return _parentOffBack;
            }
            set
            {
                _parentOffBack = value;
            }
        }

        /// <summary>
        /// bitmap of the parent on the right
        /// Category("Item bitmaps")
        /// </summary>
        [System.ComponentModel.Category("Item bitmaps")]
        public Bitmap ParentOffRight
        {
            get
            {
                return _parentOffRight;
            }
            set
            {
                _parentOffRight = value;
            }
        }

        /// <summary>
        /// bitmap of the child on the left
        /// Category("Item bitmaps")
        /// </summary>
        [System.ComponentModel.Category("Item bitmaps")]
        public Bitmap ColumnOnLeft
        {
            get
            {
                return _columnOnLeft;
            }
            set
            {
                _columnOnLeft = value;
            }
        }

        /// <summary>
        /// bitmap of the child on the center
        /// Category("Item bitmaps")
        /// </summary>
        [System.ComponentModel.Category("Item bitmaps")]
        public Bitmap ColumnOnBack
        {
            get
            {
                return _columnOnBack;
            }
            set
            {
                _columnOnBack = value;
            }
        }

        /// <summary>
        /// bitmap of the child on the right
        /// Category("Item bitmaps")
        /// </summary>
        [System.ComponentModel.Category("Item bitmaps")]
        public Bitmap ColumnOnRight
        {
            get
            {
                return _columnOnRight;
            }
            set
            {
                _columnOnRight = value;
            }
        }

        /// <summary>
        /// bitmap of the child on the left
        /// Category("Item bitmaps")
        /// </summary>
        [System.ComponentModel.Category("Item bitmaps")]
        public Bitmap ColumnOffLeft
        {
            get
            {
                return _columnOffLeft;
            }
            set
            {
                _columnOffLeft = value;
            }
        }

        /// <summary>
        /// bitmap of the child on the center
        /// Category("Item bitmaps")
        /// </summary>
        [System.ComponentModel.Category("Item bitmaps")]
        public Bitmap ColumnOffBack
        {
            get
            {
                return _columnOffBack;
            }
            set
            {
                _columnOffBack = value;
            }
        }

        /// <summary>
        /// bitmap of the child on the right
        /// Category("Item bitmaps")
        /// </summary>
        [System.ComponentModel.Category("Item bitmaps")]
        public Bitmap ColumnOffRight
        {
            get
            {
                return _columnOffRight;
            }
            set
            {
                _columnOffRight = value;
            }
        }

        /// <summary>
        /// selected child item bitmap, part one
        /// Category("Item bitmaps")
        /// </summary>
        [System.ComponentModel.Category("Item bitmaps")]
        public Bitmap SelectedLeft
        {
            get
            {
                return _selectedLeft;
            }
            set
            {
                _selectedLeft = value;
            }
        }

        /// <summary>
        /// selected child item bitmap, part two
        /// Category("Item bitmaps")
        /// </summary>
        [System.ComponentModel.Category("Item bitmaps")]
        public Bitmap SelectedBack
        {
            get
            {
                return _selectedBack;
            }
            set
            {
                // Must not be null, since its height is read. The height change reaches
                // MoveAndInvalidate through ItemHeight.
                _selectedBack = value;
                UpdateItemHeight();
            }
        }

        /// <summary>
        /// selected child item bitmap, part three
        /// Category("Item bitmaps")
        /// </summary>
        [System.ComponentModel.Category("Item bitmaps")]
        public Bitmap SelectedRight
        {
            get
            {
                return _selectedRight;
            }
            set
            {
                _selectedRight = value;
            }
        }


        //---------------

        /// <summary>
        /// bitmap of the top left part
        /// Category("Background bitmaps")
        /// </summary>
        [System.ComponentModel.Category("Background bitmaps")]
        public Bitmap TopLeft
        {
            get
            {
                return _topLeft;
            }
            // Background setters do not rebuild _cachedBackground, so a new piece shows only after
            // the next resize clears the cache.
            set
            {
                _topLeft = value;
            }
        }

        /// <summary>
        /// Top tile bitmap
        /// Category("Background bitmaps")
        /// </summary>
        [System.ComponentModel.Category("Background bitmaps")]
        public Bitmap TopTile
        {
            get
            {
                return _top;
            }
            set
            {
                // Must not be null. Its height becomes the top margin: the top row is drawn that
                // far down and the paint clip starts there.
                _top = value;
                _marginTop = _top.Height;
            }
        }


        /// <summary>
        /// bitmap of the top right part
        /// Category("Background bitmaps")
        /// </summary>
        [System.ComponentModel.Category("Background bitmaps")]
        public Bitmap TopRight
        {
            get
            {
                return _topRight;
            }
            set
            {
                _topRight = value;
            }
        }


        /// <summary>
        /// Left tile bitmap
        /// Category("Background bitmaps")
        /// </summary>
        [System.ComponentModel.Category("Background bitmaps")]
        public Bitmap LeftTile
        {
            get
            {
                return _left;
            }
            set
            {
                // Must not be null. Its width becomes the left margin, by which OnPaint narrows
                // the paint clip.
                _left = value;
                _marginLeft = _left.Width;
            }
        }


        /// <summary>
        /// bitmap of the center
        /// Category("Background bitmaps")
        /// </summary>
        [System.ComponentModel.Category("Background bitmaps")]
        public Bitmap Back
        {
            get
            {
                return _back;
            }
            set
            {
                _back = value;
            }
        }


        /// <summary>
        /// Right tile bitmap
        /// Category("Background bitmaps")
        /// </summary>
        [System.ComponentModel.Category("Background bitmaps")]
        public Bitmap RightTile
        {
            get
            {
                return _right;
            }
            set
            {
                // Must not be null. Its width becomes the right margin, by which OnPaint narrows
                // the paint clip.
                _right = value;
                _marginRight = _right.Width;
            }
        }

        /// <summary>
        /// bitmap of the bottom left part
        /// Category("Background bitmaps")
        /// </summary>
        [System.ComponentModel.Category("Background bitmaps")]
        public Bitmap BottomLeft
        {
            get
            {
                return _bottomLeft;
            }
            set
            {
                _bottomLeft = value;
            }
        }


        /// <summary>
        /// bitmap of the bottom
        /// Category("Background bitmaps")
        /// 
        /// </summary>
        [System.ComponentModel.Category("Background bitmaps")]
        public Bitmap BottomTile
        {
            get
            {
                return _bottom;
            }
            set
            {
                // Must not be null. Its height becomes the bottom margin, which shortens both the
                // clip and the space for children in GetVerticalPictureOffset.
                _bottom = value;
                _marginBottom = _bottom.Height;
            }
        }

        /// <summary>
        /// bitmap of the bottom right part
        /// Category("Background bitmaps")
        /// </summary>
        [System.ComponentModel.Category("Background bitmaps")]
        public Bitmap BottomRight
        {
            get
            {
                return _bottomRight;
            }
            set
            {
                _bottomRight = value;
            }
        }


        /// <summary>
        /// The border color of the vertical group of nodes
        /// </summary>
        /// <value>The color of the border.</value>
        public Color BorderColorVerticalSelected
        {
            get
            {
                return _BorderColorVerticalSelected;
            }
            set
            {
                _BorderColorVerticalSelected = value;
                // Cached item bitmaps keep the old color, so the whole cache is discarded and
                // items are rerendered on the next paint.
                _itemCache = new Hashtable();
                Invalidate();
            }
        }


        /// <summary>
        /// The border color of the items
        /// </summary>
        /// <value>The color of the border.</value>
        public Color BorderColorChild
        {
            get
            {
                return _borderColorChild;
            }
            set
            {
                _borderColorChild = value;
                _itemCache = new Hashtable();
                Invalidate();
            }
        }


        /// <summary>
        /// The text color of the items
        /// </summary>
        /// <value>The color of the text.</value>
        public Color TextColorChild
        {
            get
            {
                return _textColorChild;
            }
            set
            {
                _textColorChild = value;
                _itemCache = new Hashtable();
                Invalidate();
            }
        }

        /// <summary>
        /// The color of the top of the background.
        /// </summary>
        /// <value>The background color.</value>
        public Color BackgroundColorTop
        {
            get
            {
                return _backgroundColorTop;
            }
            set
            {
                _backgroundColorTop = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The color of the bottom pasrt of the background.
        /// </summary>
        /// <value>The background color.</value>
        public Color BackgroundColorBottom
        {
            get
            {
                return _backgroundColorBottom;
            }
            set
            {
                _backgroundColorBottom = value;
                Invalidate();
            }
        }

        #endregion

        private void InvalidateNodeWidths()
        {
            // Used when the shown row is replaced. Widths are measured again on demand by
            // GetNodeWidth.
            _nodeWidths = new Hashtable();
        }

        private void InvalidateNodeWidth(TouchTreeNode node)
        {
            // The check makes dropping a node that was never measured harmless.
            if (_nodeWidths.Contains(node))
            {
                _nodeWidths.Remove(node);
            }
        }

        /// <summary>
        /// A column is as wide as its widest text, whether the parent's or a direct child's, plus
        /// the border on both sides, and never narrower than the selected bitmaps' end caps.
        /// Example: parent text 50 px, widest child 70 px and border 2 give 74; caps of 10 px each
        /// give a minimum of 20, which does not apply. The result is stored per node.
        /// </summary>
        private int GetNodeWidth(TouchTreeNode node)
        {
            if (_nodeWidths.Contains(node))
            {
                return (int)_nodeWidths[node];
            }

            int width = 0;
            // Measures against the control's window, so the window handle must exist.
            Graphics graphics = Graphics.FromHwnd(Handle);
            SizeF stringSize = graphics.MeasureString(node.Text, Font);
            // The fractional width is truncated; the border padding below leaves room for the
            // text.
            width = (int)stringSize.Width;

            //measure width of the root node
            //and all children
            foreach (TouchTreeNode tn in node.Nodes)
            {
                stringSize = graphics.MeasureString(tn.Text, Font);
                if (stringSize.Width > width)
                {
                    width = (int)stringSize.Width;
                }
            }

            // The border appears on both sides of the item.
            width += _borderWidth * 2;

            if (_selectedLeft != null && _selectedRight != null)
            {
                int sel = _selectedLeft.Width + _selectedRight.Width;
                if (width < sel)
                    width = sel;
            }
            _nodeWidths[node] = width;
            return width;
        }

        /// <summary>
        /// Walks the row adding widths to find where the selected item's center lies in row
        /// coordinates. Example: widths 80, 100 and 60 with index 2 selected give 180 + 30 = 210.
        /// Returns -1 when the loop never reaches the selected index, e.g. on an empty row.
        /// </summary>
        private int GetSelectedCenterHorizontal()
        {
            int position = 0;
            for (int i = 0; i < _rootNodes.Count; i++)
            {
                TouchTreeNode treeNode = _rootNodes[i];
                int width = GetNodeWidth(treeNode);
                if (i == _rootIndexSelected)
                {
                    // An item wider than the control yields its left edge plus half the control
                    // width. For a 200 px item at row position 0 in a 140 px control this gives
                    // 70, and OnPaint's origin 70 - 70 = 0 puts the item's left edge at the
                    // control's left edge.
                    if (width > Width)
                        return position + Width / 2;
                    else
                        return position + width / 2;
                }
                position += width;
            }
            return -1;
        }

        //y
        private int GetVerticalPictureOffset()
        {
            // Computes how far the child columns scroll up so the selected child stays visible. It
            // is 0 on an empty row or when the parent is selected. Otherwise the selected child is
            // kept near the middle of the space below the top row, and scrolling stops once the
            // last child reaches the bottom.
            if (_rootNodes.Count == 0)
                return 0;

            if (_verticalIndexSelected == -1)
                return 0;

            //catch the bug - WATCH IT
            Trace.Assert(_rootNodes[_rootIndexSelected].Nodes.Count > _verticalIndexSelected, "zlo");

            // Height available for children: the control height minus both margins and the top
            // row. Example: 150 - 10 - 10 - 20 = 110.
            int dispHeight = Height - _marginTop - _marginBottom - ItemHeight;

            int selectedOffset = _verticalIndexSelected * ItemHeight;
            int totalHeight = _rootNodes[_rootIndexSelected].Nodes.Count * ItemHeight;
            // With 8 children of 20 px (total 160) and dispHeight 110: child 1 gives 30, which is
            // not past 55, so 0. Child 3 gives 70 > 55, and 160 - 60 = 100 is not under 75, so 60
            // + 10 - 55 = 15. Child 5 gives 160 - 100 = 60 < 75, so the offset is 160 - 110 = 50,
            // with the last child at the bottom.
            if (selectedOffset + (ItemHeight / 2) > dispHeight / 2
                &&
                totalHeight > dispHeight)
            {
                // otherwise scroll up
                if (totalHeight - selectedOffset < dispHeight / 2 + ItemHeight)
                    return (totalHeight - dispHeight);

                return selectedOffset + (ItemHeight / 2) - dispHeight / 2;
            }
            else
                return 0;
        }

        /// <summary>
        /// height of one item
        /// </summary>
        public int ItemHeight
        {
            get
            {
                return _itemHeight;
            }
            set
            {
                // Layout, scrolling and hit testing all depend on it, so the movers are
                // retargeted.
                _itemHeight = value;
                MoveAndInvalidate(false);
            }
        }

        private int min(int first, int second)
        {
            // Returns the smaller value; used to trim the last tile at each border.
            if (first >= second)
                return second;
            return first;
        }

        /// <summary>
        /// returns 4 sides tiled image
        /// afte first time it is cached
        /// </summary>
        /// <param name="gfx"></param>
        /// <param name="tl"></param>
        /// <param name="t"></param>
        /// <param name="tr"></param>
        /// <param name="l"></param>
        /// <param name="back"></param>
        /// <param name="r"></param>
        /// <param name="bl"></param>
        /// <param name="b"></param>
        /// <param name="br"></param>
        /// <param name="Width"></param>
        /// <param name="Height"></param>
        private void DrawTiledBackground(Graphics gfx, Bitmap tl, Bitmap t, Bitmap tr, Bitmap l, Bitmap back, Bitmap r, Bitmap bl, Bitmap b, Bitmap br, int Width, int Height)
        {
            // The background is composed once per size. The center tile fills the area inside the
            // borders, edge tiles fill the four sides between the corners, and the corners are
            // drawn last on top. The result is reused until OnResize sets it to null.
            if (_cachedBackground == null)
            {
                // Created compatible with the target Graphics, at the full control size.
                _cachedBackground = new Bitmap(Width, Height, gfx);
                Graphics cachedGfx = Graphics.FromImage(_cachedBackground);

                int mwidth = Width;
                int mheight = Height;

                //fill the back with tiles
                for (int x = l.Width; x < mwidth; x += back.Width)
                {
                    for (int y = t.Height; y < mheight; y += back.Height)
                    {
                        // Trims tiles at the right and bottom borders. Example: width 140, right
                        // tile 8, center tile 32; at x = 104, min(32, 140 - 104 - 8) = 28, so the
                        // tile stops where the right border begins.
                        int maxWidth = min(back.Width, Width - x - r.Width);
                        int maxHeight = min(back.Height, Height - y - b.Height);
                        cachedGfx.DrawImage(back, x, y, new Rectangle(0, 0, maxWidth, maxHeight), GraphicsUnit.Pixel);
                    }
                }
                //left
                //add only one colomn to left
                int tmpx = 0;
                // The left column runs from below the top-left corner to above the bottom-left
                // corner, with its last tile cut to fit.
                int tmpy = tl.Height;
                mheight = Height - bl.Height;
                for (; tmpy < mheight; tmpy += l.Height)
                {
                    int maxWidth = l.Width;
                    int maxHeight = min(l.Height, mheight - tmpy);
                    cachedGfx.DrawImage(l, tmpx, tmpy, new Rectangle(0, 0, maxWidth, maxHeight), GraphicsUnit.Pixel);
                }

                //right
                tmpx = Width - r.Width;
                // The right column hugs the right edge and likewise runs between the two right
                // corners.
                tmpy = tr.Height;
                mheight = Height - br.Height;
                for (; tmpy < mheight; tmpy += r.Height)
                {
                    int maxWidth = r.Width;
                    int maxHeight = min(r.Height, mheight - tmpy);
                    cachedGfx.DrawImage(r, tmpx, tmpy, new Rectangle(0, 0, maxWidth, maxHeight), GraphicsUnit.Pixel);
                }

                //top
                tmpx = tl.Width;
                // The top row starts after the top-left corner and is trimmed where the right
                // border begins.
                tmpy = 0;
                mwidth = Width;
                for (; tmpx < mwidth; tmpx += t.Width)
                {
                    int maxWidth = min(t.Width, Width - tmpx - r.Width);
                    int maxHeight = t.Height;
                    cachedGfx.DrawImage(t, tmpx, tmpy, new Rectangle(0, 0, maxWidth, maxHeight), GraphicsUnit.Pixel);
                }

                //bottom
                tmpx = tl.Width;
                // The bottom row sits flush with the bottom edge and is trimmed the same way.
                tmpy = Height - b.Height;
                mwidth = Width;
                for (; tmpx < mwidth; tmpx += b.Width)
                {
                    int maxWidth = min(b.Width, Width - tmpx - r.Width);
                    int maxHeight = b.Height;
                    cachedGfx.DrawImage(b, tmpx, tmpy, new Rectangle(0, 0, maxWidth, maxHeight), GraphicsUnit.Pixel);
                }


                // Corners are drawn last so they cover any edge tile that reached into them.
                cachedGfx.DrawImage(tl, 0, 0);
                cachedGfx.DrawImage(tr, Width - tr.Width, 0);
                cachedGfx.DrawImage(bl, 0, Height - bl.Height);
                cachedGfx.DrawImage(br, Width - br.Width, Height - br.Height);
            }

            //and finally draw cached
            gfx.DrawImage(_cachedBackground, 0, 0);
        }

        /// <summary>
        /// Paints the background, clips to the area inside the skin margins, and lays out the row
        /// from Width / 2 minus the horizontal mover's position, which puts the selected item's
        /// center mid-control. Each column is drawn as its parent at _marginTop with the children
        /// below, shifted up by the vertical mover. Without item animation, each drawn item's
        /// position is recorded in _itemPosition. With it, recorded items move one step per paint
        /// toward the new layout.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics gfx = e.Graphics;

            //create some brushes
            Brush backgroundBrush = new SolidBrush(_backgroundColor);
            Brush borderBrush = new SolidBrush(_borderColor);
            Brush borderBrushSelected = new SolidBrush(_borderColorSelected);
            Brush borderBrushChild = new SolidBrush(_borderColorChild);
            Brush textBrush = new SolidBrush(_textColor);
            Brush textBrushChild = new SolidBrush(_textColorChild);
            Brush borderBrushRowSelected = new SolidBrush(_BorderColorVerticalSelected);


            // Drawn first because the control is Opaque, so nothing else erases the previous
            // frame.
            DrawTiledBackground(e.Graphics, _topLeft, _top, _topRight, _left, _back, _right, _bottomLeft, _bottom, _bottomRight, Width, Height);

            //set clip 
            //based on the margins:
            Region oldClip = gfx.Clip;
            // Shrinks the clip by the skin margins so items never draw over the border tiles; the
            // original clip is restored at the end.
            RectangleF rect = gfx.ClipBounds;
            rect.X += _marginLeft;
            rect.Width -= _marginRight + _marginLeft;
            rect.Y += _marginTop;
            rect.Height -= _marginBottom + _marginTop;
            gfx.Clip = new Region(rect);


            // An empty row shows "<empty>" with the rectangle-style DrawItem, centred
            // horizontally, and nothing else is laid out.
            if (_rootNodes.Count == 0)
            {
                // should not ever happen but if it does we draw empty text
                // in the center of the control 

                string emptyString = "<empty>";

                SizeF stringSize = gfx.MeasureString(emptyString, this.Font);
                int width = (int)stringSize.Width + _borderWidth * 2;

                int x = (Width - width) / 2;
                DrawItem(gfx, emptyString, textBrush, x, 0, (int)stringSize.Width + 2 * _borderWidth, ItemHeight, borderBrush, _borderWidth, backgroundBrush, false);
                return;
            }

            // Set when any remembered item still moved in this paint; decides below whether the
            // slide has finished.
            bool changes = false; // because animating

            //we start out from the middle
            //left is negative offset
            int currentNodeAbsoluteLeft = Width / 2 - horizontalMover.CurrentPosition;
            for (int i = 0; i < _rootNodes.Count; i++)
            {
                TouchTreeNode treeNode = _rootNodes[i];
                int width = GetNodeWidth(treeNode);

                // simple case: no changes going on         
                if (_nodesInAnimation == false)
                {
                    // just draw current data

                    // if left of node is not visible and right of node 
                    // isn't visible, skip to next
                    if (!(currentNodeAbsoluteLeft + width <= e.ClipRectangle.Left &&
                        currentNodeAbsoluteLeft >= e.ClipRectangle.Right))
                    {
                        //draw a root node
                        DrawItem(gfx,
                            treeNode.Text,
                            currentNodeAbsoluteLeft,
                            _marginTop,
                            width,
                            ItemHeight,
                            i == _rootIndexSelected && _verticalIndexSelected == -1 ? ItemType.parentSelected : ItemType.parentUnselected);

                        //keep the position
                        NodeGfxData data = new NodeGfxData();
                        // Remembered so that, if Descend or Ascend starts an animation, this item
                        // slides from here instead of jumping to its new place.
                        data._nodePointMover = new PointMover(new Point(currentNodeAbsoluteLeft, _marginTop));
                        data._widthMover = new AcceleratedMover(width);
                        _itemPosition[treeNode] = data;

                        //we don't need to redraw anything that's on top of the first 
                        //node
                        Region oldCliped = gfx.Clip;
                        // Children scrolled upward must not paint over the parent row. The clip's
                        // top is pushed down to just below the row, e.g. from 10 to 30 with a 10
                        // px margin and 20 px items, and the clip height shrinks by the same
                        // amount.
                        RectangleF newClip = gfx.Clip.GetBounds(gfx);
                        if (newClip.Y < ItemHeight + _marginTop)
                        {
                            float oldY = newClip.Y;
                            newClip.Y = ItemHeight + _marginTop;
                            newClip.Height -= newClip.Y - oldY;
                        }
                        gfx.Clip = new Region(newClip);

                        //draw children 
                        int currentNodeAbsoluteTop = ItemHeight - verticalMover.CurrentPosition + _marginTop;
                        // The first child starts one row below the parent, moved up by the scroll:
                        // with margin 10, item 20 and scroll 15 it lands at 20 - 15 + 10 = 15,
                        // then each child is 20 px lower.
                        for (int j = 0; j < treeNode.Nodes.Count; currentNodeAbsoluteTop += ItemHeight, j++)
                        {
                            TouchTreeNode nodeChild = treeNode.Nodes[j];

                            // if top of node is not visible and bottom of node 
                            // isn't visible, skip to next
                            if (!(currentNodeAbsoluteTop + ItemHeight <= e.ClipRectangle.Top
                                 &&
                                  currentNodeAbsoluteTop >= e.ClipRectangle.Bottom))
                            {
                                // Only the selected column's child at _verticalIndexSelected gets
                                // the selected skin; in other columns no child is highlighted.
                                bool selected = j == _verticalIndexSelected && i == _rootIndexSelected;
                                DrawItem(gfx, nodeChild.Text,
                                    currentNodeAbsoluteLeft,
                                    currentNodeAbsoluteTop,
                                    width,
                                    ItemHeight,
                                    selected ? ItemType.childSelected : ItemType.childUnselected);


                                //keep the position
                                data = new NodeGfxData();
                                data._nodePointMover = new PointMover(new Point(currentNodeAbsoluteLeft, currentNodeAbsoluteTop));
                                data._widthMover = new AcceleratedMover(width);
                                _itemPosition[nodeChild] = data;
                            }
                        }
                        //restore clip
                        gfx.Clip = oldCliped;
                    }
                    // Advances to the next column's left edge whether or not this one was drawn,
                    // so later columns keep their positions.
                    currentNodeAbsoluteLeft += width;
                }
                else // complex case: animate items
                {
                    //if left of node is not visible and right of node 
                    //isn't visible, skip to next
                    if (currentNodeAbsoluteLeft + width <= e.ClipRectangle.Left &&
                        currentNodeAbsoluteLeft >= e.ClipRectangle.Right)
                    {
                        currentNodeAbsoluteLeft += width;
                        continue;
                    }

                    // Animated branch: each item continues from where it was recorded before the
                    // row changed.
                    NodeGfxData data = _itemPosition[treeNode] as NodeGfxData;

                    // if node's been added, no NodeGfxData exists yet
                    // only draw normally
                    if (data == null)
                    {
                        // With no remembered position, the parent is drawn directly at its layout
                        // place.
                        DrawItem(gfx, treeNode.Text,
                                      currentNodeAbsoluteLeft,
                                      _marginTop,
                                      width,
                                      ItemHeight,
                                      i == _rootIndexSelected ? ItemType.parentSelected : ItemType.parentUnselected);
                    }
                    else
                    {
                        // Aims the remembered item at its new layout spot and width, steps both
                        // once, and draws it at the intermediate values.
                        data._nodePointMover.TargetPosition = new Point(currentNodeAbsoluteLeft, _marginTop);
                        data._widthMover.TargetPosition = width;
                        bool change1 = data._nodePointMover.Move(); // x and y moves
                        bool change2 = data._widthMover.Move();     // width moves

                        DrawItem(gfx,
                            treeNode.Text,
                            data._nodePointMover.CurrentPosition.X,
                            data._nodePointMover.CurrentPosition.Y,
                            data._widthMover.CurrentPosition,
                            ItemHeight,
                            i == _rootIndexSelected ? ItemType.childSelected : ItemType.childUnselected);

                        //see if this parent is in the client rectangle
                        if (Rectangle.Intersect(e.ClipRectangle, new Rectangle(data._nodePointMover.CurrentPosition, new Size(data._widthMover.CurrentPosition, ItemHeight))).IsEmpty &&
                            Rectangle.Intersect(e.ClipRectangle, new Rectangle(data._nodePointMover.TargetPosition, new Size(data._widthMover.TargetPosition, ItemHeight))).IsEmpty)
                        {
                            // An item that is neither shown nor heading into view is dropped from
                            // _itemPosition and its position no longer keeps the slide alive; its
                            // width change still counts.
                            change1 = false;
                            _itemPosition.Remove(treeNode);
                        }
                        changes = changes || change1 || change2;
                    }

                    //we don't need to redraw anything that's on top of the first 
                    //node
                    Region oldCliped = gfx.Clip;
                    RectangleF newClip = gfx.Clip.GetBounds(gfx);
                    if (newClip.Y < ItemHeight + _marginTop)
                    {
                        float oldY = newClip.Y;
                        newClip.Y = ItemHeight + _marginTop;
                        newClip.Height -= newClip.Y - oldY;
                    }
                    gfx.Clip = new Region(newClip);

                    //draw all children in this state
                    int currentNodeAbsoluteTop = ItemHeight - verticalMover.CurrentPosition + _marginTop;
                    for (int j = 0; j < treeNode.Nodes.Count; currentNodeAbsoluteTop += ItemHeight, j++)
                    {
                        TouchTreeNode nodeChild = treeNode.Nodes[j];

                        //if top of node is not visible and bottom of node 
                        //isn't visible, skip to next
                        if (currentNodeAbsoluteTop + ItemHeight <= e.ClipRectangle.Top &&
                            currentNodeAbsoluteTop >= e.ClipRectangle.Bottom)
                        {
                            continue;
                        }

                        // complex case: something animating

                        bool selected = j == _verticalIndexSelected && i == _rootIndexSelected;

                        // Children look up their own remembered positions the same way parents do.
                        data = _itemPosition[nodeChild] as NodeGfxData;
                        if (data == null)
                        {
                            // if node is in client area
                            // keep its position
                            Rectangle bounds = Rectangle.Intersect(
                                e.ClipRectangle,
                                new Rectangle(currentNodeAbsoluteLeft, currentNodeAbsoluteTop, width, ItemHeight));
                            // A child with no remembered position that lies in the paint area gets
                            // an entry starting at its column's x and y 0. It is not drawn in this
                            // paint, and from the next paint it moves from the top of the control
                            // toward its place.
                            if (!bounds.IsEmpty)
                            {
                                // it's visible, make a NodeGfxData for it
                                data = new NodeGfxData();
                                data._nodePointMover = new PointMover(new Point(currentNodeAbsoluteLeft, 0));
                                data._widthMover = new AcceleratedMover(width);
                                _itemPosition[nodeChild] = data;
                            }
                        }
                        else
                        {
                            // Same stepping as for parents: retarget, advance position and width
                            // once, and draw at the current values.
                            data._nodePointMover.TargetPosition = new Point(currentNodeAbsoluteLeft, currentNodeAbsoluteTop);
                            data._widthMover.TargetPosition = width;
                            bool change1 = data._nodePointMover.Move(); // x and y position
                            bool change2 = data._widthMover.Move();     // width

                            //draw
                            DrawItem(gfx,
                                nodeChild.Text,
                                data._nodePointMover.CurrentPosition.X,
                                data._nodePointMover.CurrentPosition.Y,
                                data._widthMover.CurrentPosition,
                                ItemHeight, selected ? ItemType.childSelected : ItemType.childUnselected);

                            // determine node visibility
                            Rectangle bounds = Rectangle.Intersect(
                                e.ClipRectangle,
                                new Rectangle(data._nodePointMover.CurrentPosition, new Size(data._widthMover.CurrentPosition, ItemHeight)));
                            Rectangle bounds2 = Rectangle.Intersect(
                                e.ClipRectangle,
                                new Rectangle(data._nodePointMover.TargetPosition, new Size(data._widthMover.TargetPosition, ItemHeight)));
                            // Same drop rule as for parents: out of view now and at the target
                            // means it is forgotten.
                            if (bounds.IsEmpty && bounds2.IsEmpty)
                            {
                                change1 = false;
                                _itemPosition.Remove(nodeChild);
                            }
                            changes = changes || change1 || change2;
                        }
                    }

                    //restore clip
                    gfx.Clip = oldCliped;

                    currentNodeAbsoluteLeft += width;
                }
            }

            //turn off animation graphics
            if (_nodesInAnimation && changes == false)
            {
                // Nothing moved in this paint, so the slide is over. Recorded positions are
                // discarded, and one more paint draws everything in place through the static
                // branch.
                StopItemAnimation();
                Invalidate();
            }

            //restore old clip
            gfx.Clip = oldClip;
        }

        /// <summary>
        /// if caching is active, parent and child items
        /// in scrllable list will be drawn as bitmap pieces
        /// 
        /// </summary>
        public bool Caching
        {
            get
            {
                return _caching;
            }
            set
            {
                // Changing the mode discards cached item bitmaps so both modes do not mix.
                _caching = value;
                _itemCache = new Hashtable();
            }
        }

        private void StartNodeAnimation()
        {
            // Called right after the movers are set for the new row. _itemPosition still holds the
            // positions from the last paint, and OnPaint uses them as starting points. The timer
            // keeps painting while the flag is set.
            _nodesInAnimation = true;
            timer.Start();
            //turn _cached graphics
            _itemCache = new Hashtable();
        }

        private void StopItemAnimation()
        {
            // Acts only while animating: it clears the flag and discards the remembered positions
            // and cached bitmaps.
            if (_nodesInAnimation)
            {
                _nodesInAnimation = false;
                _itemPosition = new Hashtable();
                //turn off _cached graphics
                _itemCache = new Hashtable();
            }
        }

        /// <summary>
        /// Selects which skin triple DrawItem uses; childColumnSelected maps to the ColumnOn
        /// bitmaps.
        /// </summary>
        private enum ItemType
        {
            parentUnselected,
            parentSelected,
            childUnselected,
            childSelected,
            childColumnSelected
        }

        /// <summary>
        /// Draws one skinned item of the given size at x, y. The three bitmaps for the chosen type
        /// must be set. The assembled item, text included, is cached under text, width and type,
        /// e.g. "Mail;74;childSelected", so later paints of the same item need a single DrawImage.
        /// </summary>
        private void DrawItem(Graphics gfx, string text, int x, int y, int width, int height, ItemType type)
        {
            Bitmap left = null;
            Bitmap center = null;
            Bitmap right = null;
            Color textColor = Color.Black;

            bool tiled = false;
            switch (type)
            {
                case ItemType.parentUnselected:
                    left = _parentOffLeft;
                    center = _parentOffBack;
                    right = _parentOffRight;
                    // Every item type uses _textColorChild for its text.
                    textColor = _textColorChild;
                    tiled = true;
                    break;

                case ItemType.parentSelected:
                    left = _parentOnLeft;
                    center = _parentOnBack;
                    right = _parentOnRight;
                    textColor = _textColorChild;
                    tiled = true;
                    break;

                case ItemType.childUnselected:
                    left = _columnOffLeft;
                    center = _columnOffBack;
                    right = _columnOffRight;
                    textColor = _textColorChild;
                    tiled = true;
                    break;

                case ItemType.childSelected:
                    left = _selectedLeft;
                    center = _selectedBack;
                    right = _selectedRight;
                    textColor = _textColorChild;
                    tiled = true;
                    break;

                case ItemType.childColumnSelected:
                    left = _columnOnLeft;
                    center = _columnOnBack;
                    right = _columnOnRight;
                    textColor = _textColorChild;
                    tiled = true;
                    break;
            }

            //select correct resolution
            left.SetResolution(gfx.DpiX, gfx.DpiY);
            // Setting the bitmaps' resolution to the device's resolution keeps DrawImage at a
            // point from rescaling them, so they draw at their pixel size. This changes the shared
            // skin bitmaps themselves.
            center.SetResolution(gfx.DpiX, gfx.DpiY);
            right.SetResolution(gfx.DpiX, gfx.DpiY);

            if (tiled)
            {
                // Width is part of the key, so an item animating through several widths leaves one
                // cached bitmap per width until the cache is reset.
                string cachedItemString = text + ";" + width.ToString() + ";";
                cachedItemString += type.ToString();

                if (_itemCache.Contains(cachedItemString) == false)
                {
                    // first time drawing - generate item image 
                    Bitmap bitmap = new Bitmap(width, height, gfx);
                    // The item is composed at 0, 0 in its own bitmap and placed at x, y below.
                    Graphics bitmapGfx = Graphics.FromImage(bitmap);

                    //left part
                    bitmapGfx.DrawImage(left, 0, 0);

                    //center part, tiled
                    for (int x1 = left.Width; x1 < width - right.Width; x1 += center.Width)
                    {
                        // Example: width 74, caps 10, center 16. Tiles at 10, 26 and 42 are drawn
                        // whole; at 58 only 6 px remain before 64, so that tile is drawn squeezed
                        // into 6 px.
                        if ((x1 + center.Width) < (width - right.Width))
                            bitmapGfx.DrawImage(center, x1, 0);
                        else
                            bitmapGfx.DrawImage(center, x1, 0, width - right.Width - x1, center.Height);
                    }

                    //right part
                    bitmapGfx.DrawImage(right, width - right.Width, 0);

                    // Text is inset by the border width from the item's top-left corner.
                    bitmapGfx.DrawString(text, Font, new SolidBrush(textColor), _borderWidth, _borderWidth);

                    // save it
                    _itemCache[cachedItemString] = bitmap;
                }

                // grab cached bitmap and draw it
                // speeds up drawing a lot
                gfx.DrawImage((Bitmap)(_itemCache[cachedItemString]), x, y);
            }
            else
            {
                //left part
                gfx.DrawImage(left, x, y);

                //center part, tiled
                for (int x1 = left.Width; x1 < width - right.Width; x1 += center.Width)
                {
                    // Same tiling as the cached path, offset by the item's position.
                    if ((x1 + center.Width) < (width - right.Width))
                        gfx.DrawImage(center, x + x1, y);
                    else
                        gfx.DrawImage(center, x + x1, y, width - right.Width - x1, center.Height);
                }

                //right part
                gfx.DrawImage(right, x + width - right.Width, y);

                gfx.DrawString(text, Font, new SolidBrush(textColor), x + _borderWidth, y + _borderWidth);
            }
        }

        /// <summary>
        /// Draws a plain bordered rectangle: the border brush fills the whole item, the background
        /// fills it inset by borderWidth on every side, and the text is inset by _borderWidth. Only
        /// children with Caching on go through _itemCache, keyed by text, width and border color.
        /// In that case the border brush must be a SolidBrush, because its color is read.
        /// </summary>
        private void DrawItem(Graphics gfx, string text, Brush textBrush, int x, int y, int width, int height, Brush borderBrush, int borderWidth, Brush background, bool child)
        {
            //if caching is active and item is from the list, go cached
            if (child && _caching)
            {
                Color borderColor = ((SolidBrush)borderBrush).Color;
                string cachedItemString = text + ";" + width.ToString() + ";";
                cachedItemString += borderColor.ToString();

                if (_itemCache.Contains(cachedItemString) == false)
                {
                    //cache it when finished
                    Bitmap bitmap = new Bitmap(width, height, gfx);
                    Graphics gfxCachedItem = Graphics.FromImage(bitmap);
                    gfxCachedItem.FillRectangle(borderBrush, 0, 0, width, height);
                    // Example: a 74 x 20 item with border 2 gets a 70 x 16 inner fill.
                    gfxCachedItem.FillRectangle(background, borderWidth, borderWidth, width - borderWidth * 2, height - borderWidth * 2);
                    gfxCachedItem.DrawString(text, Font, textBrush, _borderWidth, _borderWidth);
                    _itemCache[cachedItemString] = bitmap;
                }

                //use cached
                gfx.DrawImage((Bitmap)(_itemCache[cachedItemString]), x, y);
            }
            else
            {
                //draw normally
                gfx.FillRectangle(borderBrush, x, y, width, height);
                gfx.FillRectangle(background, x + borderWidth, y + borderWidth, width - borderWidth * 2, height - borderWidth * 2);
                gfx.DrawString(text, Font, textBrush, x + _borderWidth, y + _borderWidth);
            }
        }

        /// <summary>
        /// Inset for item text and padding added on both sides of measured widths.
        /// </summary>
        int _borderWidth;

        /// <summary>
        /// Border width
        /// </summary>
        public int BorderWidth
        {
            get
            {
                return _borderWidth;
            }
            set
            {
                _borderWidth = value;
                MoveAndInvalidate(false);
            }
        }

        /// <summary>
        /// Fill color of the "&lt;empty&gt;" placeholder item.
        /// </summary>
        Color _backgroundColor;


        /// <summary>
        /// obsolete
        /// </summary>
        public Color BackgroundColor
        {
            get
            {
                return _backgroundColor;
            }
            set
            {
                _backgroundColor = value;
                _itemCache = new Hashtable();
                Invalidate();
            }
        }


        Color _borderColorSelected;


        /// <summary>
        /// obsolete
        /// </summary>
        public Color BorderColorSelected
        {
            get
            {
                return _borderColorSelected;
            }
            set
            {
                _borderColorSelected = value;
                _itemCache = new Hashtable();
                Invalidate();
            }
        }

        /// <summary>
        /// Border color of the "&lt;empty&gt;" placeholder item.
        /// </summary>
        Color _borderColor;

        /// <summary>
        /// obsolete
        /// </summary>
        public Color BorderColor
        {
            get
            {
                return _borderColor;
            }
            set
            {
                _borderColor = value;
                _itemCache = new Hashtable();
                Invalidate();
            }
        }


        /// <summary>
        /// Text color of the "&lt;empty&gt;" placeholder item.
        /// </summary>
        Color _textColor;
        /// <summary>
        /// obsolete
        /// </summary>
        public Color TextColor
        {
            get
            {
                return _textColor;
            }
            set
            {
                _textColor = value;
                _itemCache = new Hashtable();
                Invalidate();
            }
        }
        //-----
        /// <summary>
        ///  we optimize mouse detection - since only
        ///  the parent nodes can be selected with mouse
        /// </summary>
        /// <param name="X"></param>
        /// <param name="index"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool GetRootNodeIndex(int X, out int index, out TouchTreeNode node)
        {
            // Uses the same origin as OnPaint, so a click maps onto what was last drawn. Widths
            // are read from _nodeWidths, which OnPaint fills for every item in the row.
            int currentNodeAbsoluteLeft = Width / 2 - horizontalMover.CurrentPosition;
            bool found = false;
            TouchTreeNode treeNode = null;
            int i = 0;
            // Stops after the first column whose horizontal span contains X. Only the top row's
            // spans are needed, because each child lies inside its parent's column.
            for (; i < _rootNodes.Count && !found; i++)
            {
                treeNode = _rootNodes[i];
                int width = (int)_nodeWidths[treeNode];
                if (X >= currentNodeAbsoluteLeft && X < currentNodeAbsoluteLeft + width)
                {
                    found = true;
                }
                currentNodeAbsoluteLeft += width;
            }
            if (found)
            {
                index = i;
                // The returned node is the one whose span matched, or the last one tested.
                node = treeNode;
                return true;
            }
            index = -1;
            node = null;
            return false;
        }

        /// <summary>
        ///  
        /// 
        /// </summary>
        /// <param name="coordinates"></param>
        /// <param name="holdingCollection">Collection where node is stored</param>
        /// <param name="node">Clicked node on the give coordinates</param>
        /// <returns></returns>
        private bool GetNodeFromCoords(Point coordinates, out TouchTreeNodeCollection holdingCollection, out TouchTreeNode node)
        {
            // An empty row has nothing to hit.
            if (_rootNodes.Count == 0)
            {
                holdingCollection = null;
                node = null;
                return false;
            }

            Graphics gfx = Graphics.FromHwnd(Handle);
            SizeF stringSize = gfx.MeasureString(_rootNodes[0].Text, this.Font);

            //top part
            int index = 0;
            TouchTreeNode clickedNode;

            // Clicks in the top band, from _marginTop to one item height below it, select a
            // parent.
            if (coordinates.Y >= _marginTop && coordinates.Y < ItemHeight + _marginTop)
            {
                // top part
                if (GetRootNodeIndex(coordinates.X, out index, out clickedNode))
                {
                    node = clickedNode;
                    holdingCollection = _rootNodes;
                    return true;
                }

                node = null;
                holdingCollection = null;
                return false;
            }

            if (GetRootNodeIndex(coordinates.X, out index, out clickedNode))
            {
                //below the top part are children
                int itemHit = (coordinates.Y - _marginTop + verticalMover.CurrentPosition - ItemHeight) / ItemHeight;
                // Row under the click: Y is taken relative to the first child's unscrolled top,
                // with the scroll added back. Example: margin 10, item 20, scroll 15 and Y 75 give
                // (75 - 10 + 15 - 20) / 20 = 3, the fourth child.
                if (coordinates.Y >= _marginTop && itemHit < clickedNode.Nodes.Count)
                {
                    node = clickedNode.Nodes[itemHit];
                    holdingCollection = clickedNode.Nodes;
                    return true;
                }
            }

            holdingCollection = null;
            node = null;
            return false;
        }

        /// <summary>
        /// A click on a parent selects that parent itself. A click on a child finds the owning
        /// parent in the row by collection identity and selects both. RootIndexSelected is set
        /// first because its setter may clamp the child index to the new column; the child index is
        /// then set last so the click wins.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            TouchTreeNode clickedNode;
            TouchTreeNodeCollection holderCol;
            if (GetNodeFromCoords(new Point(e.X, e.Y), out holderCol, out clickedNode))
            {
                //if root
                if (holderCol == _rootNodes)
                {
                    RootIndexSelected = _rootNodes.IndexOf(clickedNode);
                    VerticalIndexSelected = -1;
                }
                else //if child
                {
                    foreach (TouchTreeNode node in _rootNodes)
                    {
                        if (holderCol == node.Nodes)
                        {
                            RootIndexSelected = _rootNodes.IndexOf(node);
                            VerticalIndexSelected = holderCol.IndexOf(clickedNode);
                            break;
                        }
                    }
                }
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Arrows move the selection, Return enters the selected child's level, and Back
            // returns to the owner's level. Handled keys are still passed to the base class.
            switch (e.KeyCode)
            {
                case Keys.Left:
                    GoLeft();
                    e.Handled = true;
                    break;
                case Keys.Right:
                    GoRight();
                    e.Handled = true;
                    break;
                case Keys.Up:
                    GoUp();
                    e.Handled = true;
                    break;
                case Keys.Down:
                    GoDown();
                    e.Handled = true;
                    break;
                case Keys.Return:
                    Descend();
                    e.Handled = true;
                    break;
                case Keys.Back:
                    Ascend();
                    e.Handled = true;
                    break;
            }

            base.OnKeyDown(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Without this, arrows, Return and Back would be taken by the form for focus
            // navigation or default buttons and never reach OnKeyDown.
            if (keyData == Keys.Up ||
                keyData == Keys.Down ||
                keyData == Keys.Left ||
                keyData == Keys.Right ||
                keyData == Keys.Return ||
                keyData == Keys.Back)
                return true;
            else
                return base.IsInputKey(keyData);
        }


        protected override void OnResize(EventArgs e)
        {
            // The background image depends on the control size, so it is dropped here and rebuilt
            // on the next paint.
            _cachedBackground = null; // free cache
            base.OnResize(e);

        }
    }
}
