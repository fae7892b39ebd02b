/*
 * Maps the dControl table to DControl objects in the project database named by
 * SQLiteHelper.connectionString: single lookups, per-page and per-type lists, and insert, update
 * and delete by id. Every method builds a parameterized statement and sends it through
 * SQLiteHelper, which opens and closes a connection for that one call. DataToEntity then turns the
 * rows into entities by matching column names to property names. Insert and update share one
 * parameter builder, toParameters, so the column lists in both statements and that builder must
 * stay in step when a column is added.
 */
namespace Dal
{
    using Model;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;

    /// <summary>
    /// Data access for dControl, one row per element placed on a page.
    /// </summary>
    public class DControlDal
    {
        /// <summary>
        /// Returns the element with that id, or null when none exists.
        /// </summary>
        public DControl @get(int id)
        {
            // Selects every column so DataToEntity can fill each DControl property whose name
            // matches a column; columns with no matching property are ignored.
            string sql = "select * from dControl where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@id", id) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            // Only the first row is used; an unknown id gives an empty table and so null, and
            // callers must check for it.
            if ((tb != null) && (tb.Rows.Count > 0))
            {
                return DataToEntity<DControl>.FillModel(tb.Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// The elements of one page in idx order.
        /// </summary>
        public List<DControl> getByPageId(int pageId)
        {
            // idx sets the order and id breaks ties, so two elements both at idx 3 with ids 12 and
            // 7 come back as 7 then 12 on every call.
            string sql = "select * from dControl where pageId=@pageId order by idx asc,id asc";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@pageId", pageId) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            // An unknown pageId gives an empty list, never null.
            return DataToEntity<DControl>.FillModel(tb);
        }

        /// <summary>
        /// The elements of one type on every page, in id order.
        /// </summary>
        public List<DControl> getByType(string type)
        {
            // SQLite compares text exactly by default, so the type match is case-sensitive unless
            // the column's collation says otherwise.
            string sql = "select * from dControl where type=@type order by id asc";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@type", type) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            return DataToEntity<DControl>.FillModel(tb);
        }

        /// <summary>
        /// Inserts an element with every column but id and writes the new rowid back into entity.id.
        /// </summary>
        public DControl insert(DControl entity)
        {
            // The insert and the select of last_insert_rowid() run as one command on one
            // connection. last_insert_rowid is kept per connection, and SQLiteHelper opens a new
            // connection for every call, so a separate select would not see this insert's rowid.
            // The adapter fills the table from the select, the only statement that returns rows.
            string sql = "insert into dControl(pageId,name,type,idx,left,top,width,height,opacity,rotateAngle,radius,clip,isLocked,isTransparent,isManyTouch,isClickShow,isFlyScreen,isDialogFlyScreen,bindKey,storageId,storageIdOfMouseDown,isMouseDown,content,attrName,fontColor,fontFamily,fontSize,fontLineHeight,fontTextAlignment,fontWeight,autoplay,loop,turnPictureSpeed,isScrollDown,isNotShowImagesPoint,isShowImagesTitle,rowNum,spacing,heightWidthPercent,showPart,light,position,lookDirection,upDirection,cloneDControlId,isMirror,dataSourcePageId,fromRanking,toRanking,startScore,endScore,userId,delayMs,printingSeconds,gotoProjectId) values(@pageId,@name,@type,@idx,@left,@top,@width,@height,@opacity,@rotateAngle,@radius,@clip,@isLocked,@isTransparent,@isManyTouch,@isClickShow,@isFlyScreen,@isDialogFlyScreen,@bindKey,@storageId,@storageIdOfMouseDown,@isMouseDown,@content,@attrName,@fontColor,@fontFamily,@fontSize,@fontLineHeight,@fontTextAlignment,@fontWeight,@autoplay,@loop,@turnPictureSpeed,@isScrollDown,@isNotShowImagesPoint,@isShowImagesTitle,@rowNum,@spacing,@heightWidthPercent,@showPart,@light,@position,@lookDirection,@upDirection,@cloneDControlId,@isMirror,@dataSourcePageId,@fromRanking,@toRanking,@startScore,@endScore,@userId,@delayMs,@printingSeconds,@gotoProjectId);select last_insert_rowid();";
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, toParameters(entity));
            // The result column is named after the expression, hence this key; DataType.ToInt32
            // yields 0 when the text is not a number, so an id of 0 here means the rowid could not
            // be read.
            entity.id = DataType.ToInt32(tb.Rows[0]["last_insert_rowid()"].ToString());
            return entity;
        }

        /// <summary>
        /// Overwrites every column but id, so the entity must be fully filled (callers get it first).
        /// </summary>
        public int update(DControl entity)
        {
            // Every column is written, so a property left at its default in entity overwrites the
            // stored value; the return is the number of rows changed, 0 when no row has entity.id.
            string sql = "update dControl set pageId=@pageId,name=@name,type=@type,idx=@idx,left=@left,top=@top,width=@width,height=@height,opacity=@opacity,rotateAngle=@rotateAngle,radius=@radius,clip=@clip,isLocked=@isLocked,isTransparent=@isTransparent,isManyTouch=@isManyTouch,isClickShow=@isClickShow,isFlyScreen=@isFlyScreen,isDialogFlyScreen=@isDialogFlyScreen,bindKey=@bindKey,storageId=@storageId,storageIdOfMouseDown=@storageIdOfMouseDown,isMouseDown=@isMouseDown,content=@content,attrName=@attrName,fontColor=@fontColor,fontFamily=@fontFamily,fontSize=@fontSize,fontLineHeight=@fontLineHeight,fontTextAlignment=@fontTextAlignment,fontWeight=@fontWeight,autoplay=@autoplay,loop=@loop,turnPictureSpeed=@turnPictureSpeed,isScrollDown=@isScrollDown,isNotShowImagesPoint=@isNotShowImagesPoint,isShowImagesTitle=@isShowImagesTitle,rowNum=@rowNum,spacing=@spacing,heightWidthPercent=@heightWidthPercent,showPart=@showPart,light=@light,position=@position,lookDirection=@lookDirection,upDirection=@upDirection,cloneDControlId=@cloneDControlId,isMirror=@isMirror,dataSourcePageId=@dataSourcePageId,fromRanking=@fromRanking,toRanking=@toRanking,startScore=@startScore,endScore=@endScore,userId=@userId,delayMs=@delayMs,printingSeconds=@printingSeconds,gotoProjectId=@gotoProjectId where id=@id";
            return SQLiteHelper.ExecuteNonQuery(sql, toParameters(entity));
        }

        /// <summary>
        /// Returns the number of rows removed, 0 when no row has that id.
        /// </summary>
        public int delete(int id)
        {
            string sql = "delete from dControl where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@id", id) };
            return SQLiteHelper.ExecuteNonQuery(sql, parameters);
        }

        private SQLiteParameter[] toParameters(DControl entity)
        {
            // A column added to dControl needs its parameter here and its name in both the insert
            // and the update text.
            return new SQLiteParameter[] {
                new SQLiteParameter("@pageId", entity.pageId), new SQLiteParameter("@name", entity.name), new SQLiteParameter("@type", entity.type), new SQLiteParameter("@idx", entity.idx),
                new SQLiteParameter("@left", entity.left), new SQLiteParameter("@top", entity.top), new SQLiteParameter("@width", entity.width), new SQLiteParameter("@height", entity.height),
                new SQLiteParameter("@opacity", entity.opacity), new SQLiteParameter("@rotateAngle", entity.rotateAngle), new SQLiteParameter("@radius", entity.radius), new SQLiteParameter("@clip", entity.clip),
                new SQLiteParameter("@isLocked", entity.isLocked), new SQLiteParameter("@isTransparent", entity.isTransparent), new SQLiteParameter("@isManyTouch", entity.isManyTouch), new SQLiteParameter("@isClickShow", entity.isClickShow),
                new SQLiteParameter("@isFlyScreen", entity.isFlyScreen), new SQLiteParameter("@isDialogFlyScreen", entity.isDialogFlyScreen), new SQLiteParameter("@bindKey", entity.bindKey), new SQLiteParameter("@storageId", entity.storageId),
                new SQLiteParameter("@storageIdOfMouseDown", entity.storageIdOfMouseDown), new SQLiteParameter("@isMouseDown", entity.isMouseDown), new SQLiteParameter("@content", entity.content), new SQLiteParameter("@attrName", entity.attrName),
                new SQLiteParameter("@fontColor", entity.fontColor), new SQLiteParameter("@fontFamily", entity.fontFamily), new SQLiteParameter("@fontSize", entity.fontSize), new SQLiteParameter("@fontLineHeight", entity.fontLineHeight),
                new SQLiteParameter("@fontTextAlignment", entity.fontTextAlignment), new SQLiteParameter("@fontWeight", entity.fontWeight), new SQLiteParameter("@autoplay", entity.autoplay), new SQLiteParameter("@loop", entity.loop),
                new SQLiteParameter("@turnPictureSpeed", entity.turnPictureSpeed), new SQLiteParameter("@isScrollDown", entity.isScrollDown), new SQLiteParameter("@isNotShowImagesPoint", entity.isNotShowImagesPoint), new SQLiteParameter("@isShowImagesTitle", entity.isShowImagesTitle),
                new SQLiteParameter("@rowNum", entity.rowNum), new SQLiteParameter("@spacing", entity.spacing), new SQLiteParameter("@heightWidthPercent", entity.heightWidthPercent), new SQLiteParameter("@showPart", entity.showPart),
                new SQLiteParameter("@light", entity.light), new SQLiteParameter("@position", entity.position), new SQLiteParameter("@lookDirection", entity.lookDirection), new SQLiteParameter("@upDirection", entity.upDirection),
                new SQLiteParameter("@cloneDControlId", entity.cloneDControlId), new SQLiteParameter("@isMirror", entity.isMirror), new SQLiteParameter("@dataSourcePageId", entity.dataSourcePageId), new SQLiteParameter("@fromRanking", entity.fromRanking),
                new SQLiteParameter("@toRanking", entity.toRanking), new SQLiteParameter("@startScore", entity.startScore), new SQLiteParameter("@endScore", entity.endScore), new SQLiteParameter("@userId", entity.userId),
                new SQLiteParameter("@delayMs", entity.delayMs), new SQLiteParameter("@printingSeconds", entity.printingSeconds), new SQLiteParameter("@gotoProjectId", entity.gotoProjectId), new SQLiteParameter("@id", entity.id) };
        }
    }
}
