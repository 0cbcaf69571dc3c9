using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ValleTro
{
    public class IconListManager
    {
        private readonly ImageList _smallImageList;
        private readonly ImageList _largeImageList;
        private readonly Dictionary<string, int> _extensionList = new Dictionary<string, int>();

        public IconListManager(ImageList smallImageList, ImageList largeImageList)
        {
            _smallImageList = smallImageList;
            _largeImageList = largeImageList;
        }

        public int AddFileIcon(string filePath)
        {
            string extension = Path.GetExtension(filePath).ToLowerInvariant();
            int index;
            if (_extensionList.TryGetValue(extension, out index))
            {
                return index;
            }
            using (Icon icon = Icon.ExtractAssociatedIcon(filePath))
            {
                index = _smallImageList.Images.Count;
                _smallImageList.Images.Add(icon);
                _largeImageList.Images.Add(icon);
            }
            _extensionList.Add(extension, index);
            return index;
        }
    }
}
