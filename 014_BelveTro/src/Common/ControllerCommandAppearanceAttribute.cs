/*
 * Attribute describing how a controller command looks. It records whether to show an image and
 * holds small and large bitmaps loaded from a type's embedded resources. It also carries an index
 * and a dependency key with an inverted-logic flag. GetCustomCommands copies it onto the command's
 * ControllerCommandInfo.
 */
using System;
using System.Drawing;
using System.Resources;

namespace BelveTro.Common
{
    public class ControllerCommandAppearanceAttribute:System.Attribute
    {
        private bool _showImage = true;
        private Bitmap _imageSmall = null;
        private Bitmap _imageLarge = null;
        private string _imageName = "";

        private string _key = "";

        /// <summary>
        /// Stays -1 unless set where the attribute is applied.
        /// </summary>
        private int _index = -1;
        private bool _invertedLogic = false;

        public ControllerCommandAppearanceAttribute()
        {}
        public ControllerCommandAppearanceAttribute(Bitmap Image)
        {
            _imageSmall = Image;
            // Bitmap does not override ToString, so the stored name is the type name rather than a
            // resource name. A null Image throws here.
            _imageName = Image.ToString();
        }
        public ControllerCommandAppearanceAttribute(Type type, string ImageName)
        {
            _imageName = ImageName;
            // ResourceManager looks up the resources named after the given type. A missing name
            // yields null, and a resource that is not a Bitmap makes the cast throw.
            object image = new ResourceManager(type).GetObject(_imageName);
            _imageSmall = (Bitmap)image;
        }
        public ControllerCommandAppearanceAttribute(Type type, string ImageName, string ImageLargeName)
        {
            _imageName = ImageName;
            ResourceManager resManager = new ResourceManager(type);
            object image = resManager.GetObject(_imageName);
            _imageSmall = (Bitmap)image;
            // The large image comes from the same resource set and is null if absent.
            _imageLarge = (Bitmap)resManager.GetObject(ImageLargeName);
        }
        public bool ShowImage
        {
            get { return _showImage; }
            set { _showImage = value; }
        }
        public string ImageName
        {
            get { return _imageName; }
        }
        public Bitmap Image
        {
            get { return _imageSmall; }
        }
        public Bitmap ImageLarge
        {
            get { return _imageLarge; }
        }
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }
        public string AppearanceDependencyKey
        {
            get { return _key; }
            set { _key = value; }
        }
        public bool InvertedLogic
        {
            get { return _invertedLogic; }
            set { _invertedLogic = value; }
        }
    }
}
