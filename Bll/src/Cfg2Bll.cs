/*
 * Reads and updates the Cfg2 record by id, passing each call straight to Cfg2Dal.
 */
namespace Bll
{
    using Model;
    using Dal;

    public class Cfg2Bll
    {
        readonly Cfg2Dal cfg2Dal = new Cfg2Dal();

        public Cfg2 get(int id)
        {
            Cfg2 cfg2 = cfg2Dal.get(id);
            return cfg2;
        }

        public Cfg2 update(Cfg2 cfg2)
        {
            int count = cfg2Dal.update(cfg2);
            return cfg2;
        }
    }
}
