/*
 * Models a gallery command that holds a list of item commands plus a separate list of context
 * commands, along with the sizes, text placement and preview flags a gallery view reads. Only
 * CommandGalleryItem elements may enter Commands. Its Adding handler rejects anything else and
 * hands the gallery's own category to items that have none. Its Added handler then registers each
 * item in DomApplication.Commands, so gallery items are also known application-wide. Every setter
 * raises OnChanged with the property's name, and only when the value really changes. Unset sizes
 * fall back in a chain: PreviewItemSize to ItemSize, and ItemSize to 48x48.
 */
using System;

namespace ZaltaVex.AppDom.v5
{
    public class CommandGallery : Command
    {
        #region Members
        CommandCollection _commands;
        CommandCollection _contextCommands;
        /// <summary>
        /// Shared fallback returned by ItemSize while _itemSize is still Size.Empty.
        /// </summary>
        static readonly System.Drawing.Size _defaultItemSize = new System.Drawing.Size(48, 48);
        /// <summary>
        /// Size.Empty here means the preview follows ItemSize; the property getter resolves that on
        /// each read.
        /// </summary>
        System.Drawing.Size _previewItemSize;
        System.Drawing.Size _itemSize;
        bool _showPreview = true;
        bool _showTextInPreview = true;
        bool _showTextInList = true;
        /// <summary>
        /// Starts false, unlike the three display flags above, which start true.
        /// </summary>
        bool _canSelect;
        System.Drawing.ContentAlignment _textAlign = System.Drawing.ContentAlignment.MiddleRight;
        #endregion

        #region Construction
        /// <summary>
        /// Chains to the two-argument constructor, so the item collection and its handlers are set
        /// up here too.
        /// </summary>
        public CommandGallery() : this(null, null) { }

        /// <summary>
        /// The base receives Shortcut.None and icon 0. Both collections are owned by this gallery,
        /// passed as their owner.
        /// </summary>
        public CommandGallery(string commandId, string name) : base(commandId, name, System.Windows.Forms.Shortcut.None, 0)
        {
            _commands = new CommandCollection(this);
            _commands.Adding += new Elrora.Shared.ListEventHandler<Element>(_commands_Adding);
            _commands.Added += new Elrora.Shared.ListEventHandler<Element>(_commands_Added);

            // No handlers are attached to the context list, so it takes any element type and does
            // not register anything in DomApplication.Commands.
            _contextCommands = new CommandCollection(this);
        }

        public CommandGallery(string commandId) : this(commandId, null) { }
        #endregion

        #region Properties
        public CommandCollection Commands
        {
            get { return _commands; }
        }

        public CommandCollection ContextCommands
        {
            get { return _contextCommands; }
        }

        public bool ShowPreview
        {
            get { return _showPreview; }
            set
            {
                // The equality check keeps OnChanged from firing when the same value is assigned
                // again.
                if (_showPreview != value)
                {
                    _showPreview = value;
                    OnChanged("ShowPreview");
                }
            }
        }

        public bool ShowTextInPreview
        {
            get { return _showTextInPreview; }
            set
            {
                if (_showTextInPreview != value)
                {
                    _showTextInPreview = value;
                    OnChanged("ShowTextInPreview");
                }
            }
        }

        public bool ShowTextInList
        {
            get { return _showTextInList; }
            set
            {
                if (_showTextInList != value)
                {
                    _showTextInList = value;
                    OnChanged("ShowTextInList");
                }
            }
        }

        public System.Drawing.Size PreviewItemSize
        {
            // Example: with neither size set, both properties return 48x48. After ItemSize =
            // 32x32, PreviewItemSize also returns 32x32 until it is given its own non-empty size.
            get { return _previewItemSize == System.Drawing.Size.Empty ? this.ItemSize : _previewItemSize; }
            set
            {
                if (_previewItemSize != value)
                {
                    _previewItemSize = value;
                    OnChanged("PreviewItemSize");
                }
            }
        }

        public System.Drawing.Size ItemSize
        {
            // Assigning Size.Empty clears a custom size and brings back the 48x48 default.
            get { return _itemSize == System.Drawing.Size.Empty ? _defaultItemSize : _itemSize; }
            set
            {
                if (_itemSize != value)
                {
                    _itemSize = value;
                    OnChanged("ItemSize");
                }
            }
        }

        public bool CanSelect
        {
            get { return _canSelect; }
            set
            {
                if (_canSelect != value)
                {
                    _canSelect = value;
                    OnChanged("CanSelect");
                }
            }
        }

        public System.Drawing.ContentAlignment TextAlign
        {
            get { return _textAlign; }
            set
            {
                if (_textAlign != value)
                {
                    _textAlign = value;
                    OnChanged("TextAlign");
                }
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Runs on the collection's Adding event. Any element that is not a CommandGalleryItem
        /// raises AppDomException, with both type names as message arguments.
        /// </summary>
        void _commands_Adding(object sender, Elrora.Shared.ListEventArgs<Element> e)
        {
            if (!(e.Element is CommandGalleryItem))
                throw new AppDomException("E_OnlyItemsOfCanBeAdded", new object[] { "CommandGalleryItem", "CommandGallery" });
            // The type check above guarantees the element is a Command, so cmd is not null here.
            Command cmd = e.Element as Command;
            // The category is copied only when the item has none, so an explicitly set category is
            // kept.
            if (cmd.CommandCategory == null)
                cmd.CommandCategory = CommandCategory;
        }

        /// <summary>
        /// The Contains check stops an item from being registered twice, for example when the same
        /// command is placed in more than one container.
        /// </summary>
        void _commands_Added(object sender, Elrora.Shared.ListEventArgs<Element> e)
        {
            Command cmd = e.Element as Command;
            if (!DomApplication.Commands.Contains(cmd))
                DomApplication.Commands.Add(cmd);
        }
        #endregion
    }

    /// <summary>
    /// A single gallery entry with a description, an image and a group name. Each of its setters
    /// raises OnChanged only when the value differs.
    /// </summary>
    public class CommandGalleryItem : Command
    {
        #region Members
        string _description;
        System.Drawing.Image _image;
        string _group;
        #endregion

        #region Construction
        /// <summary>
        /// Unlike the three-argument overload, this does not pass a shortcut or icon to the base
        /// explicitly.
        /// </summary>
        public CommandGalleryItem() { }
        public CommandGalleryItem(string commandId, string name, string description) : base(commandId, name, System.Windows.Forms.Shortcut.None, 0)
        {
            _description = description;
        }
        public CommandGalleryItem(string commandId) : base(commandId) { }
        #endregion

        #region Properties
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnChanged("Description");
                }
            }
        }

        public System.Drawing.Image Image
        {
            get { return _image; }
            set
            {
                if (_image != value)
                {
                    _image = value;
                    OnChanged("Image");
                }
            }
        }

        public string Group
        {
            get { return _group; }
            set
            {
                if (_group != value)
                {
                    _group = value;
                    OnChanged("Group");
                }
            }
        }
        #endregion
    }
}
