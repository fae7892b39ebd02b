/*
 * Folder node for 3D models: parentId points at another folder's id and idx orders siblings.
 */
namespace Model
{
    public class StorageModel3DFolder
    {
        public int id { get; set; }//主键ID
        public string name { get; set; }//目录名称
        public int parentId { get; set; }//父级目录ID
        public int idx { get; set; }//序号
    }
}
