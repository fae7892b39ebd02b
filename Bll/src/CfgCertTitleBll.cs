using Dal;
using Model;

namespace Bll
{
    using System.Collections.Generic;

    /// <summary>
    /// Certificate title settings; each method passes straight through to the data layer.
    /// </summary>
    public class CfgCertTitleBll
    {
        private readonly CfgCertTitleDal cfgCertTitleDal = new CfgCertTitleDal();

        public CfgCertTitle get(int id)
        {
            return cfgCertTitleDal.get(id);
        }

        public CfgCertTitle update(CfgCertTitle cfgCertTitle)
        {
            // The affected row count is dropped, so callers cannot tell whether any row matched
            // the id.
            cfgCertTitleDal.update(cfgCertTitle);
            return cfgCertTitle;
        }

        public CfgCertTitle insert(CfgCertTitle cfgCertTitle)
        {
            // The entity returned by the data layer is handed back in place of the argument, so use
            // the return value rather than the object passed in.
            return cfgCertTitleDal.insert(cfgCertTitle);
        }

        public List<CfgCertTitle> findAll()
        {
            return cfgCertTitleDal.findAll();
        }

        public int delete(int id)
        {
            return cfgCertTitleDal.delete(id);
        }
    }
}
