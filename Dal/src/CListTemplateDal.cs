/*
 * Reads and writes the list template of one display control: a single wide CListTemplate row keyed
 * by dControlId. The row holds the template's size and background image id. For each of the image,
 * title, date and description parts it also holds a show flag and a box of width, height, left and
 * top, plus content and font settings for the three text parts. Every method builds a
 * parameterised SQL statement, sets parameter values by array index and passes both to
 * SQLiteHelper. The class keeps no state, so calls may come in any order. get, update and delete
 * all match on dControlId, while insert adds a row without looking for an existing one.
 */
using System;
using System.Linq;
using System.Data;
using Model;
using System.Data.SQLite;

namespace Dal
{ 
    /// <summary>
    /// Has no fields, so one shared instance and a new instance per call behave the same.
    /// </summary>
    public class CListTemplateDal
    {
        /// <summary>
        /// Returns the template row for a display control, or null when it has no saved template.
        /// </summary>
        public CListTemplate get(int dControlId)
        {
            // Only dControlId filters the rows, and select * returns every column, leaving it to
            // DataToEntity to map them onto CListTemplate.
            string sql = "select * from CListTemplate where dControlId=@dControlId";
            SQLiteParameter[] ps = new SQLiteParameter[] { 
                new SQLiteParameter("@dControlId", DbType.Int32)
            };
            ps[0].Value = dControlId;

            DataTable dt = SQLiteHelper.ExecuteQuery(sql, ps);
            // Returning here before the mapper is reached lets a caller that saves a template
            // choose between insert and update, since update creates nothing when no row exists.
            if (dt.Rows.Count == 0) return null;
            // Only the first row is mapped. If insert has run twice for one control there can be
            // several rows, and with no order by clause SQLite decides which of them comes first.
            return DataToEntity<CListTemplate>.FillModel(dt.Rows[0]);
        }
        /// <summary>
        /// Adds a template row for entity.dControlId. Nothing in this method stops a second row for
        /// the same control, so a caller replacing a template needs delete first or update instead.
        /// A null entity throws at the first property read.
        /// </summary>
        public CListTemplate insert(CListTemplate entity)
        {
            // The table is written cListTemplate here and CListTemplate elsewhere; SQLite matches
            // table names without regard to case, so both reach the same table. The column list
            // and the values list below are paired by position, so they must keep the same order,
            // 45 entries ending in dControlId.
            string sql = "insert into cListTemplate(templateWidth,templateHeight,templateBackgroundImageId,isShowImage,imageWidth,imageHeight,imageLeft,imageTop,isShowTitle,titleWidth,titleHeight,titleLeft,titleTop,titleContent,titleFontSize,titleFontColor,titleFontFamily,titleFontLineHeight,titleFontTextAlignment,titleFontWeight,isShowDate,dateWidth,dateHeight,dateLeft,dateTop,dateContent,dateFontSize,dateFontColor,dateFontFamily,dateFontLineHeight,dateFontTextAlignment,dateFontWeight,isShowDescription,descriptionWidth,descriptionHeight,descriptionLeft,descriptionTop,descriptionContent,descriptionFontSize,descriptionFontColor,descriptionFontFamily,descriptionFontLineHeight,descriptionFontTextAlignment,descriptionFontWeight,dControlId ) ";
            // Placeholders are bound by name, so their order only has to follow the column list
            // above, not the parameter array.
            sql += " values(@templateWidth,@templateHeight,@templateBackgroundImageId,@isShowImage,@imageWidth,@imageHeight,@imageLeft,@imageTop,@isShowTitle,@titleWidth,@titleHeight,@titleLeft,@titleTop,@titleContent,@titleFontSize,@titleFontColor,@titleFontFamily,@titleFontLineHeight,@titleFontTextAlignment,@titleFontWeight " +
                ",@isShowDate,@dateWidth,@dateHeight,@dateLeft,@dateTop,@dateContent,@dateFontSize,@dateFontColor,@dateFontFamily,@dateFontLineHeight,@dateFontTextAlignment,@dateFontWeight" +
                ",@isShowDescription,@descriptionWidth,@descriptionHeight,@descriptionLeft,@descriptionTop,@descriptionContent,@descriptionFontSize,@descriptionFontColor,@descriptionFontFamily,@descriptionFontLineHeight,@descriptionFontTextAlignment,@descriptionFontWeight,@dControlId ); ";

            // The array order is what ties each entity property to its parameter. The assignments
            // below use fixed indexes 0 to 44, so adding, removing or moving an entry here shifts
            // every later index and quietly stores values under the wrong columns. Text parameters
            // carry a declared size; every numeric field, including the isShow flags, is bound as
            // Int32.
            SQLiteParameter[] ps = new SQLiteParameter[] { 
                new SQLiteParameter("@templateWidth",DbType.Int32),
                new SQLiteParameter("@templateHeight",DbType.Int32),
                new SQLiteParameter("@templateBackgroundImageId",DbType.Int32),
                new SQLiteParameter("@isShowImage",DbType.Int32),
                new SQLiteParameter("@imageWidth",DbType.Int32),
                new SQLiteParameter("@imageHeight",DbType.Int32),
                new SQLiteParameter("@imageLeft",DbType.Int32),
                new SQLiteParameter("@imageTop",DbType.Int32),
                new SQLiteParameter("@isShowTitle",DbType.Int32),
                new SQLiteParameter("@titleWidth",DbType.Int32),
                new SQLiteParameter("@titleHeight",DbType.Int32),
                new SQLiteParameter("@titleLeft",DbType.Int32),
                new SQLiteParameter("@titleTop",DbType.Int32),
                new SQLiteParameter("@titleContent",DbType.String,255),
                new SQLiteParameter("@titleFontSize",DbType.Int32),
                new SQLiteParameter("@titleFontColor",DbType.String,100),
                new SQLiteParameter("@titleFontFamily",DbType.String,100),
                new SQLiteParameter("@titleFontLineHeight",DbType.Int32),
                new SQLiteParameter("@titleFontTextAlignment",DbType.Int32),
                new SQLiteParameter("@titleFontWeight",DbType.String,100),
                new SQLiteParameter("@isShowDate",DbType.Int32),
                new SQLiteParameter("@dateWidth",DbType.Int32),
                new SQLiteParameter("@dateHeight",DbType.Int32),
                new SQLiteParameter("@dateLeft",DbType.Int32),
                new SQLiteParameter("@dateTop",DbType.Int32),
                new SQLiteParameter("@dateContent",DbType.String,255),
                new SQLiteParameter("@dateFontSize",DbType.Int32),
                new SQLiteParameter("@dateFontColor",DbType.String,100),
                new SQLiteParameter("@dateFontFamily",DbType.String,100),
                new SQLiteParameter("@dateFontLineHeight",DbType.Int32),
                new SQLiteParameter("@dateFontTextAlignment",DbType.Int32),
                new SQLiteParameter("@dateFontWeight",DbType.String,100),
                new SQLiteParameter("@isShowDescription",DbType.Int32),
                new SQLiteParameter("@descriptionWidth",DbType.Int32),
                new SQLiteParameter("@descriptionHeight",DbType.Int32),
                new SQLiteParameter("@descriptionLeft",DbType.Int32),
                new SQLiteParameter("@descriptionTop",DbType.Int32),
                new SQLiteParameter("@descriptionContent",DbType.String,255),
                new SQLiteParameter("@descriptionFontSize",DbType.Int32),
                new SQLiteParameter("@descriptionFontColor",DbType.String,100),
                new SQLiteParameter("@descriptionFontFamily",DbType.String,100),
                new SQLiteParameter("@descriptionFontLineHeight",DbType.Int32),
                new SQLiteParameter("@descriptionFontTextAlignment",DbType.Int32),
                new SQLiteParameter("@descriptionFontWeight",DbType.String,100),
                new SQLiteParameter("@dControlId",DbType.Int32)
            };

            // Each index has to land on the parameter named for the property it receives. For
            // example, index 13 is @titleContent and takes entity.titleContent, and index 26 is
            // @dateFontSize and takes entity.dateFontSize. A mismatch raises no error here.
            ps[0].Value = entity.templateWidth;
            ps[1].Value = entity.templateHeight;
            ps[2].Value = entity.templateBackgroundImageId;
            ps[3].Value = entity.isShowImage;
            ps[4].Value = entity.imageWidth;
            ps[5].Value = entity.imageHeight;
            ps[6].Value = entity.imageLeft;
            ps[7].Value = entity.imageTop;
            ps[8].Value = entity.isShowTitle;
            ps[9].Value = entity.titleWidth;
            ps[10].Value = entity.titleHeight;
            ps[11].Value = entity.titleLeft;
            ps[12].Value = entity.titleTop;
            ps[13].Value = entity.titleContent;
            ps[14].Value = entity.titleFontSize;
            ps[15].Value = entity.titleFontColor;
            ps[16].Value = entity.titleFontFamily;
            ps[17].Value = entity.titleFontLineHeight;
            ps[18].Value = entity.titleFontTextAlignment;
            ps[19].Value = entity.titleFontWeight;
            ps[20].Value = entity.isShowDate;
            ps[21].Value = entity.dateWidth;
            ps[22].Value = entity.dateHeight;
            ps[23].Value = entity.dateLeft;
            ps[24].Value = entity.dateTop;
            ps[25].Value = entity.dateContent;
            ps[26].Value = entity.dateFontSize;
            ps[27].Value = entity.dateFontColor;
            ps[28].Value = entity.dateFontFamily;
            ps[29].Value = entity.dateFontLineHeight;
            ps[30].Value = entity.dateFontTextAlignment;
            ps[31].Value = entity.dateFontWeight;
            ps[32].Value = entity.isShowDescription;
            ps[33].Value = entity.descriptionWidth;
            ps[34].Value = entity.descriptionHeight;
            ps[35].Value = entity.descriptionLeft;
            ps[36].Value = entity.descriptionTop;
            ps[37].Value = entity.descriptionContent;
            ps[38].Value = entity.descriptionFontSize;
            ps[39].Value = entity.descriptionFontColor;
            ps[40].Value = entity.descriptionFontFamily;
            ps[41].Value = entity.descriptionFontLineHeight;
            ps[42].Value = entity.descriptionFontTextAlignment;
            ps[43].Value = entity.descriptionFontWeight;
            // dControlId goes last, at index 44, matching the last entry of the array and of the
            // values list.
            ps[44].Value = entity.dControlId;

            // The insert is sent through ExecuteQuery and its result is dropped, so neither a row
            // count nor a generated key is read back.
            SQLiteHelper.ExecuteQuery(sql, ps);

            // The object passed in is handed back and this method sets nothing on it; unlike
            // UserDal.insert, no id is written into it.
            return entity;
        }
        /// <summary>
        /// Removes every row whose dControlId matches, so duplicate rows left by repeated inserts
        /// go together, and passes back the value SQLiteHelper.ExecuteNonQuery gives.
        /// </summary>
        public int delete(int dControlId)
        {
            string sql = "delete from cListTemplate where dControlId=@dControlId";
            SQLiteParameter[] ps = new SQLiteParameter[] { 
                new SQLiteParameter("@dControlId", DbType.Int32)
            };
            ps[0].Value = dControlId;

            return SQLiteHelper.ExecuteNonQuery(sql, ps);
        }
        /// <summary>
        /// Rewrites the 44 template columns of each row for entity.dControlId. dControlId itself
        /// only selects the rows and is never changed. When the control has no row yet, the where
        /// clause matches nothing and no row is created, so a save path must fall back to insert in
        /// that case.
        /// </summary>
        public int update(CListTemplate entity)
        {
            // Every column is assigned. A caller that changes one field must still pass an entity
            // with all other fields filled, such as one returned by get, or the defaults it
            // carries overwrite the stored values.
            string sql = "update CListTemplate set templateWidth=@templateWidth,templateHeight=@templateHeight,templateBackgroundImageId=@templateBackgroundImageId,isShowImage=@isShowImage,imageWidth=@imageWidth,imageHeight=@imageHeight,imageLeft=@imageLeft,imageTop=@imageTop,isShowTitle=@isShowTitle,titleWidth=@titleWidth,titleHeight=@titleHeight,titleLeft=@titleLeft,titleTop=@titleTop,titleContent=@titleContent,titleFontSize=@titleFontSize,titleFontColor=@titleFontColor,titleFontFamily=@titleFontFamily,titleFontLineHeight=@titleFontLineHeight,titleFontTextAlignment=@titleFontTextAlignment,titleFontWeight=@titleFontWeight,isShowDate=@isShowDate,dateWidth=@dateWidth,dateHeight=@dateHeight,dateLeft=@dateLeft,dateTop=@dateTop,dateContent=@dateContent,dateFontSize=@dateFontSize,dateFontColor=@dateFontColor,dateFontFamily=@dateFontFamily,dateFontLineHeight=@dateFontLineHeight,dateFontTextAlignment=@dateFontTextAlignment,dateFontWeight=@dateFontWeight,isShowDescription=@isShowDescription,descriptionWidth=@descriptionWidth,descriptionHeight=@descriptionHeight,descriptionLeft=@descriptionLeft,descriptionTop=@descriptionTop,descriptionContent=@descriptionContent,descriptionFontSize=@descriptionFontSize,descriptionFontColor=@descriptionFontColor,descriptionFontFamily=@descriptionFontFamily,descriptionFontLineHeight=@descriptionFontLineHeight,descriptionFontTextAlignment=@descriptionFontTextAlignment,descriptionFontWeight=@descriptionFontWeight  where dControlId=@dControlId";
            // This array repeats the one in insert entry for entry, including @dControlId last, so
            // the index assignments below are the same as there; a change to either list must be
            // made to both.
            SQLiteParameter[] ps = new SQLiteParameter[] { 
                new SQLiteParameter("@templateWidth",DbType.Int32),
                new SQLiteParameter("@templateHeight",DbType.Int32),
                new SQLiteParameter("@templateBackgroundImageId",DbType.Int32),
                new SQLiteParameter("@isShowImage",DbType.Int32),
                new SQLiteParameter("@imageWidth",DbType.Int32),
                new SQLiteParameter("@imageHeight",DbType.Int32),
                new SQLiteParameter("@imageLeft",DbType.Int32),
                new SQLiteParameter("@imageTop",DbType.Int32),
                new SQLiteParameter("@isShowTitle",DbType.Int32),
                new SQLiteParameter("@titleWidth",DbType.Int32),
                new SQLiteParameter("@titleHeight",DbType.Int32),
                new SQLiteParameter("@titleLeft",DbType.Int32),
                new SQLiteParameter("@titleTop",DbType.Int32),
                new SQLiteParameter("@titleContent",DbType.String,255),
                new SQLiteParameter("@titleFontSize",DbType.Int32),
                new SQLiteParameter("@titleFontColor",DbType.String,100),
                new SQLiteParameter("@titleFontFamily",DbType.String,100),
                new SQLiteParameter("@titleFontLineHeight",DbType.Int32),
                new SQLiteParameter("@titleFontTextAlignment",DbType.Int32),
                new SQLiteParameter("@titleFontWeight",DbType.String,100),
                new SQLiteParameter("@isShowDate",DbType.Int32),
                new SQLiteParameter("@dateWidth",DbType.Int32),
                new SQLiteParameter("@dateHeight",DbType.Int32),
                new SQLiteParameter("@dateLeft",DbType.Int32),
                new SQLiteParameter("@dateTop",DbType.Int32),
                new SQLiteParameter("@dateContent",DbType.String,255),
                new SQLiteParameter("@dateFontSize",DbType.Int32),
                new SQLiteParameter("@dateFontColor",DbType.String,100),
                new SQLiteParameter("@dateFontFamily",DbType.String,100),
                new SQLiteParameter("@dateFontLineHeight",DbType.Int32),
                new SQLiteParameter("@dateFontTextAlignment",DbType.Int32),
                new SQLiteParameter("@dateFontWeight",DbType.String,100),
                new SQLiteParameter("@isShowDescription",DbType.Int32),
                new SQLiteParameter("@descriptionWidth",DbType.Int32),
                new SQLiteParameter("@descriptionHeight",DbType.Int32),
                new SQLiteParameter("@descriptionLeft",DbType.Int32),
                new SQLiteParameter("@descriptionTop",DbType.Int32),
                new SQLiteParameter("@descriptionContent",DbType.String,255),
                new SQLiteParameter("@descriptionFontSize",DbType.Int32),
                new SQLiteParameter("@descriptionFontColor",DbType.String,100),
                new SQLiteParameter("@descriptionFontFamily",DbType.String,100),
                new SQLiteParameter("@descriptionFontLineHeight",DbType.Int32),
                new SQLiteParameter("@descriptionFontTextAlignment",DbType.Int32),
                new SQLiteParameter("@descriptionFontWeight",DbType.String,100),
                new SQLiteParameter("@dControlId",DbType.Int32)
            };
            ps[0].Value = entity.templateWidth;
            ps[1].Value = entity.templateHeight;
            ps[2].Value = entity.templateBackgroundImageId;
            ps[3].Value = entity.isShowImage;
            ps[4].Value = entity.imageWidth;
            ps[5].Value = entity.imageHeight;
            ps[6].Value = entity.imageLeft;
            ps[7].Value = entity.imageTop;
            ps[8].Value = entity.isShowTitle;
            ps[9].Value = entity.titleWidth;
            ps[10].Value = entity.titleHeight;
            ps[11].Value = entity.titleLeft;
            ps[12].Value = entity.titleTop;
            ps[13].Value = entity.titleContent;
            ps[14].Value = entity.titleFontSize;
            ps[15].Value = entity.titleFontColor;
            ps[16].Value = entity.titleFontFamily;
            ps[17].Value = entity.titleFontLineHeight;
            ps[18].Value = entity.titleFontTextAlignment;
            ps[19].Value = entity.titleFontWeight;
            ps[20].Value = entity.isShowDate;
            ps[21].Value = entity.dateWidth;
            ps[22].Value = entity.dateHeight;
            ps[23].Value = entity.dateLeft;
            ps[24].Value = entity.dateTop;
            ps[25].Value = entity.dateContent;
            ps[26].Value = entity.dateFontSize;
            ps[27].Value = entity.dateFontColor;
            ps[28].Value = entity.dateFontFamily;
            ps[29].Value = entity.dateFontLineHeight;
            ps[30].Value = entity.dateFontTextAlignment;
            ps[31].Value = entity.dateFontWeight;
            ps[32].Value = entity.isShowDescription;
            ps[33].Value = entity.descriptionWidth;
            ps[34].Value = entity.descriptionHeight;
            ps[35].Value = entity.descriptionLeft;
            ps[36].Value = entity.descriptionTop;
            ps[37].Value = entity.descriptionContent;
            ps[38].Value = entity.descriptionFontSize;
            ps[39].Value = entity.descriptionFontColor;
            ps[40].Value = entity.descriptionFontFamily;
            ps[41].Value = entity.descriptionFontLineHeight;
            ps[42].Value = entity.descriptionFontTextAlignment;
            ps[43].Value = entity.descriptionFontWeight;
            // Here index 44 feeds the where clause rather than a set column.
            ps[44].Value = entity.dControlId;
            return SQLiteHelper.ExecuteNonQuery(sql, ps);
        }
    }
}
