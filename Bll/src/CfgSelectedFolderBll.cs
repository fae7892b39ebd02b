/*
 * Reads a CfgSelectedFolder by id and writes changes back through CfgSelectedFolderDal; update
 * returns the argument, not a value from the data layer.
 */
namespace Bll
{
    using Model;
    using Dal;

    public class CfgSelectedFolderBll
    {
        readonly CfgSelectedFolderDal cfgSelectedFolderDal = new CfgSelectedFolderDal();

        public CfgSelectedFolder get(int id)
        {
            return cfgSelectedFolderDal.get(id);
        }

        public CfgSelectedFolder update(CfgSelectedFolder cfgSelectedFolder)
        {
            cfgSelectedFolderDal.update(cfgSelectedFolder);
            return cfgSelectedFolder;
        }
    }
}
