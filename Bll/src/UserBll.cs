/*
 * User business layer over UserDal that stamps a creation time on insert and works out page
 * counts. Other methods pass straight through to the data layer.
 */
using Common;
using Dal;
using Model;
using Model.dto;
using System;
using System.Collections.Generic;


namespace Bll
{
    public class UserBll
    {
        private UserDal userDal=new UserDal();
        public User insert(User user)
        {
            // The creation time is local server time, stored as a text string in the "yyyy-MM-dd
            // HH:mm:ss" format.
            user.createTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            return userDal.insert(user);
        }
      
        public User get(int id)
        {
            return userDal.get(id);
        }
        public int delete(int id)
        {

            return userDal.delete(id);
        }
        public User update(User entity)
        {

            // Returns the caller's entity instead of anything read back from the data layer.
            userDal.update(entity);
            return entity;

        }
        public List<User> getNextPage(int currPage, int pageSize, int dataSourcePageId, int orderByType, PageQueryString pageQueryString)
        {
            return userDal.getNextPage(currPage, pageSize);
        }
        public int getPageCount(int pageSize)
        {
            int count = getCount();


            // Rounds up so a partial last page counts: 25 users with pageSize 10 gives 2.5, which
            // becomes 3.
            return Convert.ToInt32(Math.Ceiling(count * 1d / pageSize));

        }
        public int getCount()
        {
            return userDal.getCount();
        }
        public List<User> findAll()
        {
            return userDal.findAll();
        }
        /// <summary>
        /// Pages are fetched purely by page number and size.
        /// </summary>
        public List<User> getNextPage(int currPage, int pageSize)
        {
            return userDal.getNextPage(currPage, pageSize);
        }

    }
}
