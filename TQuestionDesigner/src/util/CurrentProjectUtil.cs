/*
 * Prepares the project currently marked in the database. initCurrentProject stores it in
 * App.localStorage, points SQLiteHelper's static connection string at the project's db\showbox.db,
 * loads configuration row 1 and resolves the button sound path. dbIsExist tests whether a folder
 * holds that database file. tableSync brings a project database up to the bundled template's
 * schema, adding missing columns and tables, then runs fixed data updates in one batch.
 */
using Bll;
using Common;
using Common.Data;
using Dal;
using Model;
using System.Collections.Generic;
using System.IO;

namespace TQuestionDesigner.util
{
    public class CurrentProjectUtil
    {

        public static void initCurrentProject(MyprojectBll myprojectBll, StorageFileBll storageFileBll, CfgBll cfgBll)
        {
            // currentProject is stored before the null check, so with no project it becomes null
            // while the connection string and cfg keep their earlier values.
            Myproject current = myprojectBll.getCurrent();

            App.localStorage.currentProject = current;

            if (current == null)
            {
                System.Windows.MessageBox.Show("没有项目");
                return;
            }

            //数据库连接全局设置
            string projectFullPath = FileUtil.getFullProjectPath(current.name);
            // The connection string is static, so switching projects redirects every later query
            // that relies on it.
            SQLiteHelper.connectionString = "data source=" + projectFullPath + "\\db\\showbox.db";

            /**
             * 按键声音
             */

            App.localStorage.cfg = cfgBll.get(1);

            // With sounds enabled, the URL starts at the fallback file under the application
            // directory and is replaced only when a positive file id is set; with sounds off,
            // buttonAudiouUrl is left unchanged.
            if (App.localStorage.cfg.isButtonAudioEnabled)
            {
                string buttonAudioUrl = System.AppDomain.CurrentDomain.BaseDirectory + Params.ButtonAudioNotExists; //找不到就读取没有声音的文件
                if (App.localStorage.cfg.buttonAudioStorageFileId > 0)
                {
                    // If no record is found, file?.url gives null and the concatenation passes
                    // only the project path, together with the fallback.
                    StorageFile file = storageFileBll.get(App.localStorage.cfg.buttonAudioStorageFileId);
                    //按键声音文件是否可以访问
                    buttonAudioUrl = FileUtil.notExistsShowDefault(projectFullPath + file?.url, System.AppDomain.CurrentDomain.BaseDirectory + Params.ButtonAudioNotExists);

                }
                App.localStorage.cfg.buttonAudiouUrl = buttonAudioUrl;
            }




        }

        /// <summary>
        /// 检测某文件夹下面是否存在Sqlite数据库文件
        /// </summary>
        /// <param name="selectedPath"></param>
        /// <returns></returns>
        public static bool dbIsExist(string selectedPath)
        {
            // A null, empty or whitespace path returns false without touching the disk.
            if (string.IsNullOrWhiteSpace(selectedPath))
                return false;
            // selectedPath is joined as is, so it needs a trailing separator: proj\ gives
            // proj\db\showbox.db, but proj gives projdb\showbox.db.
            string sqliteFile = selectedPath + "db\\" + "showbox.db";
            if (File.Exists(sqliteFile))
            {
                return true;
            }

            return false;

        }

        /// <summary>
        /// 同步表和表字段
        /// </summary>
        public static void tableSync(string projectPath, TablesBll tablesBll)
        {
            string sourceDb = System.AppDomain.CurrentDomain.BaseDirectory + "Resources\\" + "showbox.db";
            string destDb = projectPath + "db\\" + "showbox.db";

            string sourceConnectionString = "data source=" + sourceDb;
            string destConnectionString = "data source=" + destDb;



            List<Tables> tablesSource = tablesBll.findAll(sourceConnectionString);
            List<Tables> tablesDest = tablesBll.findAll(destConnectionString);


            // Attaching the template as showbox_source lets the insert … select statements below
            // copy rows within the same connection.
            string attachSql = "ATTACH DATABASE '" + sourceDb + "' as showbox_source;";

            string alterSql = "";
            string insertSql = "";

            // For each template table, missing columns in an existing project table become ADD
            // COLUMN statements; a table missing entirely gets its stored CREATE text plus a full
            // row copy.
            foreach (Tables tSource in tablesSource)
            {
                bool exist = false;
                foreach (Tables tDest in tablesDest)
                {
                    if (tDest.tbl_name == tSource.tbl_name)
                    {
                        exist = true;
                        //检测字段是否存在
                        List<Fields> fieldsSource = tablesBll.getFields(tSource.tbl_name, sourceConnectionString);
                        List<Fields> fieldsDest = tablesBll.getFields(tSource.tbl_name, destConnectionString);

                        foreach (Fields fSource in fieldsSource)
                        {
                            bool fexist = false;
                            foreach (Fields fDest in fieldsDest)
                            {
                                // Column names are compared exactly; columns found only in the
                                // project are kept, and column types are not compared.
                                if (fSource.name == fDest.name)
                                {
                                    fexist = true;
                                    break;
                                }
                            }

                            if (!fexist)
                            {
                                alterSql += "ALTER TABLE " + tSource.tbl_name + " ADD COLUMN " + fSource.name;
                                alterSql += " " + fSource.type;

                                // SQLite adds no PRIMARY KEY column and no NOT NULL column without a
                                // default, so such a column is added without that constraint.
                                if (fSource.notnull && !string.IsNullOrWhiteSpace(fSource.dflt_value))
                                {
                                    alterSql += " NOT NULL";
                                }
                                if (!string.IsNullOrWhiteSpace(fSource.dflt_value))
                                {
                                    alterSql += " DEFAULT ";
                                    alterSql += fSource.dflt_value;
                                }

                                alterSql += ";";
                            }
                        }
                        break;
                    }

                }


                if (!exist)
                {
                    insertSql += tSource.sql + ";";
                    // select * copies rows by column position, so the new table's columns line up
                    // with the template's.
                    insertSql += "insert into " + tSource.tbl_name + " select * from showbox_source." + tSource.tbl_name + ";";
                }

            }


            string updateSql = "";


            /**
             * 03.30 更新 项目配置文件库
             */
            updateSql += "update storageFile set url=replace(url,'/myfile/','/');";
            updateSql += "update storageImage set url=replace(url,'/myfile/','/');";
            updateSql += "update storageVideo set url=replace(url,'/myfile/','/');";


            updateSql += "update dControlEvent set relatedParam=0 where relatedParam is null;";
            string detachSql = "DETACH DATABASE showbox_source;";



            // The attach must come before the inserts that read showbox_source, and the detach
            // must come last.
            string sql = attachSql + alterSql + insertSql + updateSql + detachSql;



            System.Console.WriteLine(sql);

            tablesBll.executeSql(sql, destConnectionString);

            //判断某项目文件是否存在旧版本的 relatedParam 字段
            string countDControlEventSql = "select count(*) from sqlite_master where name='dControlEvent' and sql like '%relatedParam%' and sql like '%videoPositionSeconds%'";
            // count is above zero when the dControlEvent CREATE text still mentions both
            // relatedParam and videoPositionSeconds.
            int count = tablesBll.executeScalar(countDControlEventSql, destConnectionString);
            if (count > 0)
            {
                //更新relatedParam为原始值
                string restoreRelatedParamSql = "update dControlEvent set " +
                   " relatedParam=ifnull(turnPictureImagesId,0)" +
                   " + ifnull(isMouseDown,0)" +
                   " +  ifnull(videoPositionSeconds,0) ";
                //避免多次更新
                restoreRelatedParamSql += " where(select count(*) from dControlEvent where relatedParam > 0) == 0";


                tablesBll.executeSql(restoreRelatedParamSql, destConnectionString);

            }



        }
    }
}
