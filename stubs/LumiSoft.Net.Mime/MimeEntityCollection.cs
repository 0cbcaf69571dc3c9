// Stand-in for the LumiSoft.Net MIME parser (LumiSoft.Net.Mime) that the program was built against: the
// child entities of a multipart entity.
using System.Collections.Generic;

namespace LumiSoft.Net.Mime
{
    public class MimeEntityCollection
    {
        internal readonly List<MimeEntity> Items = new List<MimeEntity>();

        // Appends a new, empty child entity and returns it for the caller to fill.
        public MimeEntity Add()
        {
            var entity = new MimeEntity();
            Items.Add(entity);
            return entity;
        }
    }
}
