/*
 * Passes screen rows straight through to ScreenCfgDal: it lists every screen, reads one by id, and
 * writes one back.
 */
namespace Bll
{
    using System.Collections.Generic;
    using Model;
    using Dal;

    /// <summary>
    /// The screens of a multi-screen project.
    /// </summary>
    public class ScreenCfgBll
    {
        readonly ScreenCfgDal screenCfgDal = new ScreenCfgDal();

        public List<ScreenCfg> findAll()
        {
            return screenCfgDal.findAll();
        }

        public ScreenCfg get(int id)
        {
            return screenCfgDal.get(id);
        }

        /// <summary>
        /// Returns the object it was passed, not a reread of the stored row.
        /// </summary>
        public ScreenCfg update(ScreenCfg screenCfg)
        {
            screenCfgDal.update(screenCfg);
            return screenCfg;
        }
    }
}
