/*
 * Loads a CfgBigScreen by id and saves it through CfgBigScreenDal; update hands back the object it
 * was given rather than reloading it.
 */
namespace Bll
{
    using Model;
    using Dal;

    public class CfgBigScreenBll
    {
        readonly CfgBigScreenDal cfgBigScreenDal = new CfgBigScreenDal();

        public CfgBigScreen get(int id)
        {
            return cfgBigScreenDal.get(id);
        }

        public CfgBigScreen update(CfgBigScreen cfgBigScreen)
        {
            cfgBigScreenDal.update(cfgBigScreen);
            return cfgBigScreen;
        }
    }
}
