/*
 * Manages projects, one of which is marked current. update and insert clear the current flag on
 * every project before saving one as current, and getCurrent falls back to the first listed
 * project when none is marked. insertProject saves the project, then creates its folder with a db
 * subfolder and copies the bundled Resources\showbox.db into it. Project id 1 acts as the default:
 * it cannot be deleted, and it becomes current when the current project is deleted.
 */
using Dal;
using Model;
using Model.dto;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Bll
{
    public class MyprojectBll
    {
        readonly Dal.MyprojectDal myprojectDal = new Dal.MyprojectDal();

        public Myproject get(int id)
        {
            return myprojectDal.get(id);
        }

        public Myproject update(Myproject myproject)
        {
            // Clearing happens before the save so that the saved project keeps its own flag.
            if (myproject.isCurrent == true)
            {
                myprojectDal.setAllIsNotCurrent();
            }
            myprojectDal.update(myproject);
            return myproject;
        }

        public Myproject getCurrent()
        {
            List<Myproject> list = findAll();
            // A null or empty list gives null.
            if (list == null) return null;
            if (list.Count <= 0) return null;
            Myproject current = list[0];
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].isCurrent == true)
                {
                    // Stops at the first marked project; if none is marked, list[0] is returned.
                    current = list[i]; break;
                }
            }
            return current;
        }

        public List<Myproject> findAll()
        {
            return myprojectDal.findAll();
        }

        public Myproject getByName(string name)
        {
            return myprojectDal.getByName(name);
        }

        public Myproject insert(Myproject myproject)
        {
            // Every new project becomes current, whatever isCurrent the caller set.
            myprojectDal.setAllIsNotCurrent();
            myproject.isCurrent = true;
            return myprojectDal.insert(myproject);
        }

        public Myproject insertProject(Myproject myproject)
        {
            // The row is saved first, and the returned entity's name then decides the folder path.
            myproject = insert(myproject);
            string fullProjectPath = Common.FileUtil.getFullProjectPath(myproject.name);
            Common.FileUtil.createDirectoryIfNotExits(fullProjectPath + "\\db\\");

            // The template database is read from the Resources folder under the application's base
            // directory.
            string fromFullPath = AppDomain.CurrentDomain.BaseDirectory + "Resources\\showbox.db";
            string toFullPath = fullProjectPath + "\\db\\showbox.db";
            Common.FileUtil.copyTo(fromFullPath, toFullPath);
            return myproject;
        }

        public List<MyprojectDto> findAllDto()
        {
            return myprojectDal.findAllDto();
        }

        public int delete(int id)
        {
            // Id 1 is never deleted; the call returns 0 rows affected.
            if (id == 1) return 0;
            Myproject myproject = get(id);
            // The flag is read before the row is deleted, since it decides whether project 1 must
            // become current afterwards.
            bool isCurrent = myproject.isCurrent;
            int count = myprojectDal.delete(id);
            if (isCurrent == true)
            {
                Myproject defaultProject = get(1);
                defaultProject.isCurrent = true;
                myprojectDal.update(defaultProject);
            }
            return count;
        }

    }
}
