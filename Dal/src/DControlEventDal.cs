/*
 * Reads and writes dControlEvent rows, each tied to one control by dControlId, through
 * SQLiteHelper on the current project's database. Queries narrow by control, then by relatedParam,
 * screen and endScore, and return rows in id order. DataToEntity turns those rows into
 * DControlEvent objects. Deletes work on whole groups keyed by control, control plus relatedParam,
 * or screen, rather than on single ids. Insert and update share toParameters, so its parameter
 * names must match both statements.
 */
namespace Dal
{
    using Model;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;

    /// <summary>
    /// Data access for dControlEvent, the events of a control: page links, dialogs, frames and
    /// message codes.
    /// </summary>
    public class DControlEventDal
    {
        /// <summary>
        /// Every event of the control in id order.
        /// </summary>
        public List<DControlEvent> getByDControlId(int dControlId)
        {
            // An unknown control gives an empty list rather than null.
            string sql = "select * from dControlEvent where dControlId=@dControlId order by id asc";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@dControlId", dControlId) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            return DataToEntity<DControlEvent>.FillModel(tb);
        }

        /// <summary>
        /// Narrows the control's events to one relatedParam value, in id order.
        /// </summary>
        public List<DControlEvent> getByDControlIdRelatedParam(int dControlId, int relatedParam)
        {
            // Both conditions must hold: with dControlId 5 and relatedParam 2, an event of control
            // 5 with relatedParam 3 is left out.
            string sql = "select * from dControlEvent where dControlId=@dControlId and relatedParam=@relatedParam order by id asc";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@dControlId", dControlId), new SQLiteParameter("@relatedParam", relatedParam) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            return DataToEntity<DControlEvent>.FillModel(tb);
        }

        /// <summary>
        /// The control's event for one screen, relatedParam and endScore; null when there is none.
        /// </summary>
        public DControlEvent getByScreenCfgIdRelatedParam(int dControlId, int screenCfgId, int relatedParam, int endScore)
        {
            // Several rows may match all four values; ordering by id and reading only the first
            // row makes the lowest id win.
            string sql = "select * from dControlEvent where dControlId=@dControlId and screenCfgId=@screenCfgId and relatedParam=@relatedParam and endScore=@endScore order by id asc";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@dControlId", dControlId), new SQLiteParameter("@screenCfgId", screenCfgId), new SQLiteParameter("@relatedParam", relatedParam), new SQLiteParameter("@endScore", endScore) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            // No match gives null, so callers must check before using the result.
            if ((tb != null) && (tb.Rows.Count > 0))
            {
                return DataToEntity<DControlEvent>.FillModel(tb.Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// Inserts an event and writes the new rowid back into entity.id.
        /// </summary>
        public DControlEvent insert(DControlEvent entity)
        {
            // The insert and the rowid select share one command and so one connection, which is
            // what lets last_insert_rowid return this row's id.
            string sql = "insert into dControlEvent(dControlId,screenCfgId,linkToPageId,isDialogLink,showInWhichCFrame,messageCode,messageCodeOut,releaseDialogSendMessageCode,relatedParam,endScore) values(@dControlId,@screenCfgId,@linkToPageId,@isDialogLink,@showInWhichCFrame,@messageCode,@messageCodeOut,@releaseDialogSendMessageCode,@relatedParam,@endScore);select last_insert_rowid();";
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, toParameters(entity));
            // DataType.ToInt32 leaves id at 0 if the column text is not a number.
            entity.id = DataType.ToInt32(tb.Rows[0]["last_insert_rowid()"].ToString());
            return entity;
        }

        /// <summary>
        /// Writes all ten columns of the row whose id equals entity.id and returns the number of
        /// rows changed, 0 for an unknown id.
        /// </summary>
        public int update(DControlEvent entity)
        {
            string sql = "update dControlEvent set dControlId=@dControlId,screenCfgId=@screenCfgId,linkToPageId=@linkToPageId,isDialogLink=@isDialogLink,showInWhichCFrame=@showInWhichCFrame,messageCode=@messageCode,messageCodeOut=@messageCodeOut,releaseDialogSendMessageCode=@releaseDialogSendMessageCode,relatedParam=@relatedParam,endScore=@endScore where id=@id";
            return SQLiteHelper.ExecuteNonQuery(sql, toParameters(entity));
        }

        /// <summary>
        /// Removes every event of the control in one statement and returns how many went, 0 when it
        /// had none.
        /// </summary>
        public int deleteByDControlId(int dControlId)
        {
            string sql = "delete from dControlEvent where dControlId=@dControlId";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@dControlId", dControlId) };
            return SQLiteHelper.ExecuteNonQuery(sql, parameters);
        }

        /// <summary>
        /// The control's events with other relatedParam values stay in place, so a single group can
        /// be cleared on its own.
        /// </summary>
        public int deleteByDControlIdRelatedParam(int dControlId, int relatedParam)
        {
            string sql = "delete from dControlEvent where dControlId=@dControlId and relatedParam=@relatedParam";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@dControlId", dControlId), new SQLiteParameter("@relatedParam", relatedParam) };
            return SQLiteHelper.ExecuteNonQuery(sql, parameters);
        }

        /// <summary>
        /// Removes the events of every control for one screen, when that screen goes.
        /// </summary>
        public int deleteByScreenCfgId(int screenCfgId)
        {
            // Matches on screenCfgId alone, across all controls.
            string sql = "delete from dControlEvent where screenCfgId=@screenCfgId";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@screenCfgId", screenCfgId) };
            return SQLiteHelper.ExecuteNonQuery(sql, parameters);
        }

        private SQLiteParameter[] toParameters(DControlEvent entity)
        {
            return new SQLiteParameter[] { new SQLiteParameter("@dControlId", entity.dControlId), new SQLiteParameter("@screenCfgId", entity.screenCfgId), new SQLiteParameter("@linkToPageId", entity.linkToPageId), new SQLiteParameter("@isDialogLink", entity.isDialogLink), new SQLiteParameter("@showInWhichCFrame", entity.showInWhichCFrame), new SQLiteParameter("@messageCode", entity.messageCode), new SQLiteParameter("@messageCodeOut", entity.messageCodeOut), new SQLiteParameter("@releaseDialogSendMessageCode", entity.releaseDialogSendMessageCode), new SQLiteParameter("@relatedParam", entity.relatedParam), new SQLiteParameter("@endScore", entity.endScore), new SQLiteParameter("@id", entity.id) };
        }
    }
}
