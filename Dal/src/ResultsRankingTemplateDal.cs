/*
 * Reads and writes the single layout row that a control with a given dControlId keeps in the
 * ResultsRankingTemplate SQLite table. Each method builds a parameterized SQL string and fills
 * SQLiteParameter objects from the entity's properties. It then hands both to the static
 * SQLiteHelper and keeps nothing between calls. get maps the first matching row back onto an
 * entity, insert writes all seventy columns, update rewrites every column except the key, and
 * delete removes by key. insert does not look for an existing row, so a caller that wants one row
 * per control has to check with get first or call update instead.
 */
using Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SQLite;

namespace Dal
{ 
 /// <summary>
 /// The class has no fields, so instances carry no state and every call is independent. Every
 /// statement here filters or keys on dControlId, the only column these methods use to pick a row.
 /// </summary>
 public class ResultsRankingTemplateDal
    {
        /// <summary>
        /// Loads the settings row for one control and maps its columns onto a
        /// ResultsRankingTemplate by name; null when the control has no row.
        /// </summary>
        public Model.ResultsRankingTemplate get(int dControlId)
        {
            // select * returns every column of the table, so this query text needs no change when
            // columns are added. Whether a new column reaches the entity depends on FillModel, not
            // on this method.
            string sqlText = @"select * from ResultsRankingTemplate where dControlId=@dControlId";
            SQLiteParameter[] parameters = new SQLiteParameter[] { 
								new SQLiteParameter("@dControlId",DbType.Int32,4)
			};
            // The value is set after construction because the array initializer only supplies
            // name, type and size. For example, a call with 7 binds @dControlId = 7, and only rows
            // for control 7 are returned.
            parameters[0].Value = dControlId;
            DataTable dt = SQLiteHelper.ExecuteQuery(sqlText, parameters);
            // An empty result becomes null rather than an entity with default values, so callers
            // must null-check before reading any property.
            if (dt.Rows.Count == 0) return null;
            // Only the first row is read. The query has no ORDER BY and insert does not refuse a
            // second row with the same dControlId, so if two rows exist, which one comes back is
            // left to SQLite.
            return DataToEntity<ResultsRankingTemplate>.FillModel(dt.Rows[0]);
        }
        /// <summary>
        /// Writes one new row with all seventy columns taken from the entity and returns the same
        /// object unchanged; nothing the database might generate is read back into it. A null
        /// entity throws NullReferenceException at the first property read, before the statement
        /// runs.
        /// </summary>
        public ResultsRankingTemplate insert(ResultsRankingTemplate entity)
        {
            // Columns are grouped as follows. First come template size and background. Next is the
            // head image block: show flag, width, height, left, top and radius. Last come five
            // text blocks (ranking, realname, startTime, takeTime, score), each with a show flag,
            // a box, content and six font settings. That gives 4 + 6 + 5 × 12 = 70 columns.
            string sqlText = @"insert into resultsRankingTemplate(dControlId,templateWidth,templateHeight,templateBackgroundImageId,isShowHeadimg,headimgWidth,headimgHeight,headimgLeft,headimgTop,headimgRadius,isShowRanking,rankingWidth,rankingHeight,rankingLeft,rankingTop,rankingContent,rankingFontSize,rankingFontColor,rankingFontFamily,rankingFontLineHeight,rankingFontTextAlignment,rankingFontWeight,isShowRealname,realnameWidth,realnameHeight,realnameLeft,realnameTop,realnameContent,realnameFontSize,realnameFontColor,realnameFontFamily,realnameFontLineHeight,realnameFontTextAlignment,realnameFontWeight,isShowStartTime,startTimeWidth,startTimeHeight,startTimeLeft,startTimeTop,startTimeContent,startTimeFontSize,startTimeFontColor,startTimeFontFamily,startTimeFontLineHeight,startTimeFontTextAlignment,startTimeFontWeight,isShowTakeTime,takeTimeWidth,takeTimeHeight,takeTimeLeft,takeTimeTop,takeTimeContent,takeTimeFontSize,takeTimeFontColor,takeTimeFontFamily,takeTimeFontLineHeight,takeTimeFontTextAlignment,takeTimeFontWeight,isShowScore,scoreWidth,scoreHeight,scoreLeft,scoreTop,scoreContent,scoreFontSize,scoreFontColor,scoreFontFamily,scoreFontLineHeight,scoreFontTextAlignment,scoreFontWeight ) ";
            // SQL pairs this VALUES list with the column list by position, so each placeholder
            // must sit in the same slot as its column. A column added above also needs a
            // placeholder here and a para.Add below carrying the identical @name.
            sqlText += @" values(@dControlId,@templateWidth,@templateHeight,@templateBackgroundImageId,@isShowHeadimg,@headimgWidth,@headimgHeight,@headimgLeft,@headimgTop,@headimgRadius,@isShowRanking,@rankingWidth,@rankingHeight,@rankingLeft,@rankingTop,@rankingContent,@rankingFontSize,@rankingFontColor,@rankingFontFamily,@rankingFontLineHeight,@rankingFontTextAlignment,@rankingFontWeight,@isShowRealname,@realnameWidth,@realnameHeight,@realnameLeft,@realnameTop,@realnameContent,@realnameFontSize,@realnameFontColor,@realnameFontFamily,@realnameFontLineHeight,@realnameFontTextAlignment,@realnameFontWeight,@isShowStartTime,@startTimeWidth,@startTimeHeight,@startTimeLeft,@startTimeTop,@startTimeContent,@startTimeFontSize,@startTimeFontColor,@startTimeFontFamily,@startTimeFontLineHeight,@startTimeFontTextAlignment,@startTimeFontWeight,@isShowTakeTime,@takeTimeWidth,@takeTimeHeight,@takeTimeLeft,@takeTimeTop,@takeTimeContent,@takeTimeFontSize,@takeTimeFontColor,@takeTimeFontFamily,@takeTimeFontLineHeight,@takeTimeFontTextAlignment,@takeTimeFontWeight,@isShowScore,@scoreWidth,@scoreHeight,@scoreLeft,@scoreTop,@scoreContent,@scoreFontSize,@scoreFontColor,@scoreFontFamily,@scoreFontLineHeight,@scoreFontTextAlignment,@scoreFontWeight); ";

            // Parameters are collected in a List and turned into an array at the end, because
            // ExecuteQuery takes a SQLiteParameter array.
            List<SQLiteParameter> para = new List<SQLiteParameter>();


            // dControlId is the key that get, update and delete filter on. It is written like any
            // other column, so the caller supplies it and it must already be set on the entity.
            para.Add(new SQLiteParameter("@dControlId", DbType.Int32, 4) { Value = entity.dControlId });

            para.Add(new SQLiteParameter("@templateWidth", DbType.Int32, 4) { Value = entity.templateWidth });

            para.Add(new SQLiteParameter("@templateHeight", DbType.Int32, 4) { Value = entity.templateHeight });

            // The background image is stored as a plain integer id; this method does not check
            // that the id refers to anything.
            para.Add(new SQLiteParameter("@templateBackgroundImageId", DbType.Int32, 4) { Value = entity.templateBackgroundImageId });

            // Show flags are declared Int32 with size 4, like the sizes, positions, radius, font
            // size, line height and alignment; whatever the entity holds is sent under that type.
            para.Add(new SQLiteParameter("@isShowHeadimg", DbType.Int32, 4) { Value = entity.isShowHeadimg });

            para.Add(new SQLiteParameter("@headimgWidth", DbType.Int32, 4) { Value = entity.headimgWidth });

            para.Add(new SQLiteParameter("@headimgHeight", DbType.Int32, 4) { Value = entity.headimgHeight });

            para.Add(new SQLiteParameter("@headimgLeft", DbType.Int32, 4) { Value = entity.headimgLeft });

            para.Add(new SQLiteParameter("@headimgTop", DbType.Int32, 4) { Value = entity.headimgTop });

            // Radius exists only for the head image block. The text blocks that follow have
            // content and font settings in its place.
            para.Add(new SQLiteParameter("@headimgRadius", DbType.Int32, 4) { Value = entity.headimgRadius });

            para.Add(new SQLiteParameter("@isShowRanking", DbType.Int32, 4) { Value = entity.isShowRanking });

            para.Add(new SQLiteParameter("@rankingWidth", DbType.Int32, 4) { Value = entity.rankingWidth });

            para.Add(new SQLiteParameter("@rankingHeight", DbType.Int32, 4) { Value = entity.rankingHeight });

            para.Add(new SQLiteParameter("@rankingLeft", DbType.Int32, 4) { Value = entity.rankingLeft });

            para.Add(new SQLiteParameter("@rankingTop", DbType.Int32, 4) { Value = entity.rankingTop });

            // Content parameters are declared DbType.String with size 255, while colour, family
            // and weight use size 100. This method passes those sizes along but does not trim or
            // check the strings itself.
            para.Add(new SQLiteParameter("@rankingContent", DbType.String, 255) { Value = entity.rankingContent });

            para.Add(new SQLiteParameter("@rankingFontSize", DbType.Int32, 4) { Value = entity.rankingFontSize });

            para.Add(new SQLiteParameter("@rankingFontColor", DbType.String, 100) { Value = entity.rankingFontColor });

            para.Add(new SQLiteParameter("@rankingFontFamily", DbType.String, 100) { Value = entity.rankingFontFamily });

            para.Add(new SQLiteParameter("@rankingFontLineHeight", DbType.Int32, 4) { Value = entity.rankingFontLineHeight });

            // Alignment is bound as Int32, but the font weight right after it is a String. Keep
            // that split when adding or copying a block, since both settings describe the font yet
            // differ in type.
            para.Add(new SQLiteParameter("@rankingFontTextAlignment", DbType.Int32, 4) { Value = entity.rankingFontTextAlignment });

            para.Add(new SQLiteParameter("@rankingFontWeight", DbType.String, 100) { Value = entity.rankingFontWeight });

            // The realname block repeats the ranking block's twelve parameters in the same order
            // and types, only with the realname prefix. The startTime, takeTime and score blocks
            // below follow the same pattern.
            para.Add(new SQLiteParameter("@isShowRealname", DbType.Int32, 4) { Value = entity.isShowRealname });

            para.Add(new SQLiteParameter("@realnameWidth", DbType.Int32, 4) { Value = entity.realnameWidth });

            para.Add(new SQLiteParameter("@realnameHeight", DbType.Int32, 4) { Value = entity.realnameHeight });

            para.Add(new SQLiteParameter("@realnameLeft", DbType.Int32, 4) { Value = entity.realnameLeft });

            para.Add(new SQLiteParameter("@realnameTop", DbType.Int32, 4) { Value = entity.realnameTop });

            para.Add(new SQLiteParameter("@realnameContent", DbType.String, 255) { Value = entity.realnameContent });

            para.Add(new SQLiteParameter("@realnameFontSize", DbType.Int32, 4) { Value = entity.realnameFontSize });

            para.Add(new SQLiteParameter("@realnameFontColor", DbType.String, 100) { Value = entity.realnameFontColor });

            para.Add(new SQLiteParameter("@realnameFontFamily", DbType.String, 100) { Value = entity.realnameFontFamily });

            para.Add(new SQLiteParameter("@realnameFontLineHeight", DbType.Int32, 4) { Value = entity.realnameFontLineHeight });

            para.Add(new SQLiteParameter("@realnameFontTextAlignment", DbType.Int32, 4) { Value = entity.realnameFontTextAlignment });

            para.Add(new SQLiteParameter("@realnameFontWeight", DbType.String, 100) { Value = entity.realnameFontWeight });

            para.Add(new SQLiteParameter("@isShowStartTime", DbType.Int32, 4) { Value = entity.isShowStartTime });

            para.Add(new SQLiteParameter("@startTimeWidth", DbType.Int32, 4) { Value = entity.startTimeWidth });

            para.Add(new SQLiteParameter("@startTimeHeight", DbType.Int32, 4) { Value = entity.startTimeHeight });

            para.Add(new SQLiteParameter("@startTimeLeft", DbType.Int32, 4) { Value = entity.startTimeLeft });

            para.Add(new SQLiteParameter("@startTimeTop", DbType.Int32, 4) { Value = entity.startTimeTop });

            para.Add(new SQLiteParameter("@startTimeContent", DbType.String, 255) { Value = entity.startTimeContent });

            para.Add(new SQLiteParameter("@startTimeFontSize", DbType.Int32, 4) { Value = entity.startTimeFontSize });

            para.Add(new SQLiteParameter("@startTimeFontColor", DbType.String, 100) { Value = entity.startTimeFontColor });

            para.Add(new SQLiteParameter("@startTimeFontFamily", DbType.String, 100) { Value = entity.startTimeFontFamily });

            para.Add(new SQLiteParameter("@startTimeFontLineHeight", DbType.Int32, 4) { Value = entity.startTimeFontLineHeight });

            para.Add(new SQLiteParameter("@startTimeFontTextAlignment", DbType.Int32, 4) { Value = entity.startTimeFontTextAlignment });

            para.Add(new SQLiteParameter("@startTimeFontWeight", DbType.String, 100) { Value = entity.startTimeFontWeight });

            para.Add(new SQLiteParameter("@isShowTakeTime", DbType.Int32, 4) { Value = entity.isShowTakeTime });

            para.Add(new SQLiteParameter("@takeTimeWidth", DbType.Int32, 4) { Value = entity.takeTimeWidth });

            para.Add(new SQLiteParameter("@takeTimeHeight", DbType.Int32, 4) { Value = entity.takeTimeHeight });

            para.Add(new SQLiteParameter("@takeTimeLeft", DbType.Int32, 4) { Value = entity.takeTimeLeft });

            para.Add(new SQLiteParameter("@takeTimeTop", DbType.Int32, 4) { Value = entity.takeTimeTop });

            para.Add(new SQLiteParameter("@takeTimeContent", DbType.String, 255) { Value = entity.takeTimeContent });

            para.Add(new SQLiteParameter("@takeTimeFontSize", DbType.Int32, 4) { Value = entity.takeTimeFontSize });

            para.Add(new SQLiteParameter("@takeTimeFontColor", DbType.String, 100) { Value = entity.takeTimeFontColor });

            para.Add(new SQLiteParameter("@takeTimeFontFamily", DbType.String, 100) { Value = entity.takeTimeFontFamily });

            para.Add(new SQLiteParameter("@takeTimeFontLineHeight", DbType.Int32, 4) { Value = entity.takeTimeFontLineHeight });

            para.Add(new SQLiteParameter("@takeTimeFontTextAlignment", DbType.Int32, 4) { Value = entity.takeTimeFontTextAlignment });

            para.Add(new SQLiteParameter("@takeTimeFontWeight", DbType.String, 100) { Value = entity.takeTimeFontWeight });

            // The score block is the last of the five text blocks, and its @scoreFontWeight is the
            // last placeholder in the VALUES list.
            para.Add(new SQLiteParameter("@isShowScore", DbType.Int32, 4) { Value = entity.isShowScore });

            para.Add(new SQLiteParameter("@scoreWidth", DbType.Int32, 4) { Value = entity.scoreWidth });

            para.Add(new SQLiteParameter("@scoreHeight", DbType.Int32, 4) { Value = entity.scoreHeight });

            para.Add(new SQLiteParameter("@scoreLeft", DbType.Int32, 4) { Value = entity.scoreLeft });

            para.Add(new SQLiteParameter("@scoreTop", DbType.Int32, 4) { Value = entity.scoreTop });

            para.Add(new SQLiteParameter("@scoreContent", DbType.String, 255) { Value = entity.scoreContent });

            para.Add(new SQLiteParameter("@scoreFontSize", DbType.Int32, 4) { Value = entity.scoreFontSize });

            para.Add(new SQLiteParameter("@scoreFontColor", DbType.String, 100) { Value = entity.scoreFontColor });

            para.Add(new SQLiteParameter("@scoreFontFamily", DbType.String, 100) { Value = entity.scoreFontFamily });

            para.Add(new SQLiteParameter("@scoreFontLineHeight", DbType.Int32, 4) { Value = entity.scoreFontLineHeight });

            para.Add(new SQLiteParameter("@scoreFontTextAlignment", DbType.Int32, 4) { Value = entity.scoreFontTextAlignment });

            para.Add(new SQLiteParameter("@scoreFontWeight", DbType.String, 100) { Value = entity.scoreFontWeight });

            // At this point the list holds one parameter per placeholder in sqlText, seventy in
            // total.
            SQLiteParameter[] parameters = para.ToArray();
            // The insert runs through ExecuteQuery and its return value is discarded, so this
            // method reports no count of written rows. Any exception raised inside the helper is
            // not caught in this method.
            SQLiteHelper.ExecuteQuery(sqlText, parameters);

            // Returns the argument itself, so the caller's reference and the return value are the
            // same object with the same property values.
            return entity;
        }
        /// <summary>
        /// Removes every row whose dControlId matches, so duplicate rows from repeated inserts are
        /// removed together. Returns whatever SQLiteHelper.ExecuteNonQuery returns for the
        /// statement.
        /// </summary>
        public int delete(int dControlId)
        {
            // No other filter is applied. With dControlId 7, all rows for control 7 go and rows
            // for other controls are untouched. SQLite treats table names case-insensitively, so
            // the lowercase name here reaches the same table as get and update.
            string sqlText = @"delete from resultsRankingTemplate where dControlId=@dControlId";
            SQLiteParameter[] parameters = new SQLiteParameter[] { 
								new SQLiteParameter("@dControlId",DbType.Int32,4)
			};
            parameters[0].Value = dControlId;

            // The result is passed straight back to the caller with no check or conversion.
            return SQLiteHelper.ExecuteNonQuery(sqlText, parameters);
        }

        /// <summary>
        /// Overwrites all sixty-nine non-key columns of the rows matching entity.dControlId with
        /// the entity's values. A caller changing one field must pass an entity whose other fields
        /// are already filled, for example one loaded by get; otherwise each property left at its
        /// default is written over the stored value. If no row has that dControlId, the statement
        /// changes nothing and no row is created.
        /// </summary>
        public int update(ResultsRankingTemplate entity)
        {

            // dControlId appears only in the WHERE clause, never in SET. So update cannot move a
            // template to another control; that needs delete followed by insert.
            string sqlText = @"update ResultsRankingTemplate set templateWidth=@templateWidth,templateHeight=@templateHeight,templateBackgroundImageId=@templateBackgroundImageId,isShowHeadimg=@isShowHeadimg,headimgWidth=@headimgWidth,headimgHeight=@headimgHeight,headimgLeft=@headimgLeft,headimgTop=@headimgTop,headimgRadius=@headimgRadius,isShowRanking=@isShowRanking,rankingWidth=@rankingWidth,rankingHeight=@rankingHeight,rankingLeft=@rankingLeft,rankingTop=@rankingTop,rankingContent=@rankingContent,rankingFontSize=@rankingFontSize,rankingFontColor=@rankingFontColor,rankingFontFamily=@rankingFontFamily,rankingFontLineHeight=@rankingFontLineHeight,rankingFontTextAlignment=@rankingFontTextAlignment,rankingFontWeight=@rankingFontWeight,isShowRealname=@isShowRealname,realnameWidth=@realnameWidth,realnameHeight=@realnameHeight,realnameLeft=@realnameLeft,realnameTop=@realnameTop,realnameContent=@realnameContent,realnameFontSize=@realnameFontSize,realnameFontColor=@realnameFontColor,realnameFontFamily=@realnameFontFamily,realnameFontLineHeight=@realnameFontLineHeight,realnameFontTextAlignment=@realnameFontTextAlignment,realnameFontWeight=@realnameFontWeight,isShowStartTime=@isShowStartTime,startTimeWidth=@startTimeWidth,startTimeHeight=@startTimeHeight,startTimeLeft=@startTimeLeft,startTimeTop=@startTimeTop,startTimeContent=@startTimeContent,startTimeFontSize=@startTimeFontSize,startTimeFontColor=@startTimeFontColor,startTimeFontFamily=@startTimeFontFamily,startTimeFontLineHeight=@startTimeFontLineHeight,startTimeFontTextAlignment=@startTimeFontTextAlignment,startTimeFontWeight=@startTimeFontWeight,isShowTakeTime=@isShowTakeTime,takeTimeWidth=@takeTimeWidth,takeTimeHeight=@takeTimeHeight,takeTimeLeft=@takeTimeLeft,takeTimeTop=@takeTimeTop,takeTimeContent=@takeTimeContent,takeTimeFontSize=@takeTimeFontSize,takeTimeFontColor=@takeTimeFontColor,takeTimeFontFamily=@takeTimeFontFamily,takeTimeFontLineHeight=@takeTimeFontLineHeight,takeTimeFontTextAlignment=@takeTimeFontTextAlignment,takeTimeFontWeight=@takeTimeFontWeight,isShowScore=@isShowScore,scoreWidth=@scoreWidth,scoreHeight=@scoreHeight,scoreLeft=@scoreLeft,scoreTop=@scoreTop,scoreContent=@scoreContent,scoreFontSize=@scoreFontSize,scoreFontColor=@scoreFontColor,scoreFontFamily=@scoreFontFamily,scoreFontLineHeight=@scoreFontLineHeight,scoreFontTextAlignment=@scoreFontTextAlignment,scoreFontWeight=@scoreFontWeight  where dControlId=@dControlId";

            // The parameter list is built the same way as in insert and converted with ToArray in
            // the final call.
            List<SQLiteParameter> para = new List<SQLiteParameter>();

            // Added first although @dControlId comes last in the SQL text. The list order does not
            // follow the statement; each value is tied to its placeholder by the @name.
            para.Add(new SQLiteParameter("@dControlId", DbType.Int32, 4) { Value = entity.dControlId });

            // From here on, the parameters match insert one for one, with the same names, types
            // and sizes. A change to one column's type or size has to be made in both methods to
            // keep them in step.
            para.Add(new SQLiteParameter("@templateWidth", DbType.Int32, 4) { Value = entity.templateWidth });

            para.Add(new SQLiteParameter("@templateHeight", DbType.Int32, 4) { Value = entity.templateHeight });

            para.Add(new SQLiteParameter("@templateBackgroundImageId", DbType.Int32, 4) { Value = entity.templateBackgroundImageId });

            para.Add(new SQLiteParameter("@isShowHeadimg", DbType.Int32, 4) { Value = entity.isShowHeadimg });

            para.Add(new SQLiteParameter("@headimgWidth", DbType.Int32, 4) { Value = entity.headimgWidth });

            para.Add(new SQLiteParameter("@headimgHeight", DbType.Int32, 4) { Value = entity.headimgHeight });

            para.Add(new SQLiteParameter("@headimgLeft", DbType.Int32, 4) { Value = entity.headimgLeft });

            para.Add(new SQLiteParameter("@headimgTop", DbType.Int32, 4) { Value = entity.headimgTop });

            para.Add(new SQLiteParameter("@headimgRadius", DbType.Int32, 4) { Value = entity.headimgRadius });

            para.Add(new SQLiteParameter("@isShowRanking", DbType.Int32, 4) { Value = entity.isShowRanking });

            para.Add(new SQLiteParameter("@rankingWidth", DbType.Int32, 4) { Value = entity.rankingWidth });

            para.Add(new SQLiteParameter("@rankingHeight", DbType.Int32, 4) { Value = entity.rankingHeight });

            para.Add(new SQLiteParameter("@rankingLeft", DbType.Int32, 4) { Value = entity.rankingLeft });

            para.Add(new SQLiteParameter("@rankingTop", DbType.Int32, 4) { Value = entity.rankingTop });

            para.Add(new SQLiteParameter("@rankingContent", DbType.String, 255) { Value = entity.rankingContent });

            para.Add(new SQLiteParameter("@rankingFontSize", DbType.Int32, 4) { Value = entity.rankingFontSize });

            para.Add(new SQLiteParameter("@rankingFontColor", DbType.String, 100) { Value = entity.rankingFontColor });

            para.Add(new SQLiteParameter("@rankingFontFamily", DbType.String, 100) { Value = entity.rankingFontFamily });

            para.Add(new SQLiteParameter("@rankingFontLineHeight", DbType.Int32, 4) { Value = entity.rankingFontLineHeight });

            para.Add(new SQLiteParameter("@rankingFontTextAlignment", DbType.Int32, 4) { Value = entity.rankingFontTextAlignment });

            para.Add(new SQLiteParameter("@rankingFontWeight", DbType.String, 100) { Value = entity.rankingFontWeight });

            para.Add(new SQLiteParameter("@isShowRealname", DbType.Int32, 4) { Value = entity.isShowRealname });

            para.Add(new SQLiteParameter("@realnameWidth", DbType.Int32, 4) { Value = entity.realnameWidth });

            para.Add(new SQLiteParameter("@realnameHeight", DbType.Int32, 4) { Value = entity.realnameHeight });

            para.Add(new SQLiteParameter("@realnameLeft", DbType.Int32, 4) { Value = entity.realnameLeft });

            para.Add(new SQLiteParameter("@realnameTop", DbType.Int32, 4) { Value = entity.realnameTop });

            para.Add(new SQLiteParameter("@realnameContent", DbType.String, 255) { Value = entity.realnameContent });

            para.Add(new SQLiteParameter("@realnameFontSize", DbType.Int32, 4) { Value = entity.realnameFontSize });

            para.Add(new SQLiteParameter("@realnameFontColor", DbType.String, 100) { Value = entity.realnameFontColor });

            para.Add(new SQLiteParameter("@realnameFontFamily", DbType.String, 100) { Value = entity.realnameFontFamily });

            para.Add(new SQLiteParameter("@realnameFontLineHeight", DbType.Int32, 4) { Value = entity.realnameFontLineHeight });

            para.Add(new SQLiteParameter("@realnameFontTextAlignment", DbType.Int32, 4) { Value = entity.realnameFontTextAlignment });

            para.Add(new SQLiteParameter("@realnameFontWeight", DbType.String, 100) { Value = entity.realnameFontWeight });

            para.Add(new SQLiteParameter("@isShowStartTime", DbType.Int32, 4) { Value = entity.isShowStartTime });

            para.Add(new SQLiteParameter("@startTimeWidth", DbType.Int32, 4) { Value = entity.startTimeWidth });

            para.Add(new SQLiteParameter("@startTimeHeight", DbType.Int32, 4) { Value = entity.startTimeHeight });

            para.Add(new SQLiteParameter("@startTimeLeft", DbType.Int32, 4) { Value = entity.startTimeLeft });

            para.Add(new SQLiteParameter("@startTimeTop", DbType.Int32, 4) { Value = entity.startTimeTop });

            para.Add(new SQLiteParameter("@startTimeContent", DbType.String, 255) { Value = entity.startTimeContent });

            para.Add(new SQLiteParameter("@startTimeFontSize", DbType.Int32, 4) { Value = entity.startTimeFontSize });

            para.Add(new SQLiteParameter("@startTimeFontColor", DbType.String, 100) { Value = entity.startTimeFontColor });

            para.Add(new SQLiteParameter("@startTimeFontFamily", DbType.String, 100) { Value = entity.startTimeFontFamily });

            para.Add(new SQLiteParameter("@startTimeFontLineHeight", DbType.Int32, 4) { Value = entity.startTimeFontLineHeight });

            para.Add(new SQLiteParameter("@startTimeFontTextAlignment", DbType.Int32, 4) { Value = entity.startTimeFontTextAlignment });

            para.Add(new SQLiteParameter("@startTimeFontWeight", DbType.String, 100) { Value = entity.startTimeFontWeight });

            para.Add(new SQLiteParameter("@isShowTakeTime", DbType.Int32, 4) { Value = entity.isShowTakeTime });

            para.Add(new SQLiteParameter("@takeTimeWidth", DbType.Int32, 4) { Value = entity.takeTimeWidth });

            para.Add(new SQLiteParameter("@takeTimeHeight", DbType.Int32, 4) { Value = entity.takeTimeHeight });

            para.Add(new SQLiteParameter("@takeTimeLeft", DbType.Int32, 4) { Value = entity.takeTimeLeft });

            para.Add(new SQLiteParameter("@takeTimeTop", DbType.Int32, 4) { Value = entity.takeTimeTop });

            para.Add(new SQLiteParameter("@takeTimeContent", DbType.String, 255) { Value = entity.takeTimeContent });

            para.Add(new SQLiteParameter("@takeTimeFontSize", DbType.Int32, 4) { Value = entity.takeTimeFontSize });

            para.Add(new SQLiteParameter("@takeTimeFontColor", DbType.String, 100) { Value = entity.takeTimeFontColor });

            para.Add(new SQLiteParameter("@takeTimeFontFamily", DbType.String, 100) { Value = entity.takeTimeFontFamily });

            para.Add(new SQLiteParameter("@takeTimeFontLineHeight", DbType.Int32, 4) { Value = entity.takeTimeFontLineHeight });

            para.Add(new SQLiteParameter("@takeTimeFontTextAlignment", DbType.Int32, 4) { Value = entity.takeTimeFontTextAlignment });

            para.Add(new SQLiteParameter("@takeTimeFontWeight", DbType.String, 100) { Value = entity.takeTimeFontWeight });

            para.Add(new SQLiteParameter("@isShowScore", DbType.Int32, 4) { Value = entity.isShowScore });

            para.Add(new SQLiteParameter("@scoreWidth", DbType.Int32, 4) { Value = entity.scoreWidth });

            para.Add(new SQLiteParameter("@scoreHeight", DbType.Int32, 4) { Value = entity.scoreHeight });

            para.Add(new SQLiteParameter("@scoreLeft", DbType.Int32, 4) { Value = entity.scoreLeft });

            para.Add(new SQLiteParameter("@scoreTop", DbType.Int32, 4) { Value = entity.scoreTop });

            para.Add(new SQLiteParameter("@scoreContent", DbType.String, 255) { Value = entity.scoreContent });

            para.Add(new SQLiteParameter("@scoreFontSize", DbType.Int32, 4) { Value = entity.scoreFontSize });

            para.Add(new SQLiteParameter("@scoreFontColor", DbType.String, 100) { Value = entity.scoreFontColor });

            para.Add(new SQLiteParameter("@scoreFontFamily", DbType.String, 100) { Value = entity.scoreFontFamily });

            para.Add(new SQLiteParameter("@scoreFontLineHeight", DbType.Int32, 4) { Value = entity.scoreFontLineHeight });

            para.Add(new SQLiteParameter("@scoreFontTextAlignment", DbType.Int32, 4) { Value = entity.scoreFontTextAlignment });

            // Score font weight is the last non-key column, matching the final SET assignment
            // before the WHERE clause.
            para.Add(new SQLiteParameter("@scoreFontWeight", DbType.String, 100) { Value = entity.scoreFontWeight });

            // Unlike insert, which returns the entity it was given, update returns
            // SQLiteHelper.ExecuteNonQuery's result directly to the caller.
            return SQLiteHelper.ExecuteNonQuery(sqlText, para.ToArray());

        }

    } 
}
