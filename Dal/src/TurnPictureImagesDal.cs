/*
 * Reads and writes turnPictureImages rows, each tying one carousel element (dControlId) to a
 * stored image, with its place (idx), link flag and title. Reads return TurnPictureImagesDto rows
 * that gain the stored image's url through a join, while writes take TurnPictureImages entities.
 * insert and update share one parameter builder, so both SQL texts must use its parameter names.
 */
namespace Dal
{
    using Model;
    using Model.dto;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;

    /// <summary>
    /// Data access for turnPictureImages, the images of a carousel element in idx order.
    /// </summary>
    public class TurnPictureImagesDal
    {
        /// <summary>
        /// The element's images in idx order, each with the url of its stored image (null when
        /// that image is gone).
        /// </summary>
        public List<TurnPictureImagesDto> getByDControlId(int dControlId)
        {
            // The left join keeps an image row even when its storageImage row is gone, with url
            // then null. Ties on idx fall back to id so equal idx values come out in a fixed
            // order: for example, idx 0, 1, 1 with ids 7, 9, 5 gives ids 7, 5, 9.
            string sql = "select turnPictureImages.*,storageImage.url from turnPictureImages left join storageImage on turnPictureImages.storageImageId=storageImage.id where turnPictureImages.dControlId=@dControlId order by turnPictureImages.idx asc,turnPictureImages.id asc";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@dControlId", dControlId) };
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, parameters);
            return DataToEntity<TurnPictureImagesDto>.FillModel(tb);
        }

        /// <summary>
        /// Inserts an image row and writes the new rowid back into entity.id.
        /// </summary>
        public TurnPictureImages insert(TurnPictureImages entity)
        {
            string sql = "insert into turnPictureImages(dControlId,storageImageId,isLink,idx,storageImageTitle) values(@dControlId,@storageImageId,@isLink,@idx,@storageImageTitle);select last_insert_rowid();";
            // toParameters also supplies @id, which this insert text never names; only update's
            // where clause uses it.
            DataTable tb = SQLiteHelper.ExecuteQuery(sql, toParameters(entity));
            // The rowid comes from the select that shares the insert's command.
            entity.id = DataType.ToInt32(tb.Rows[0]["last_insert_rowid()"].ToString());
            return entity;
        }

        public int update(TurnPictureImages entity)
        {
            // Every column is rewritten from entity, and the count returned is 0 when no row has
            // entity.id.
            string sql = "update turnPictureImages set dControlId=@dControlId,storageImageId=@storageImageId,isLink=@isLink,idx=@idx,storageImageTitle=@storageImageTitle where id=@id";
            return SQLiteHelper.ExecuteNonQuery(sql, toParameters(entity));
        }

        public int delete(int id)
        {
            string sql = "delete from turnPictureImages where id=@id";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@id", id) };
            return SQLiteHelper.ExecuteNonQuery(sql, parameters);
        }

        public int deleteByDControlId(int dControlId)
        {
            // Removes all image rows of one element in a single statement; the storageImage rows
            // they point to stay.
            string sql = "delete from turnPictureImages where dControlId=@dControlId";
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@dControlId", dControlId) };
            return SQLiteHelper.ExecuteNonQuery(sql, parameters);
        }

        /// <summary>
        /// Builds the same six named parameters for both insert and update, so a new column must be
        /// added here and in both SQL texts.
        /// </summary>
        private SQLiteParameter[] toParameters(TurnPictureImages entity)
        {
            return new SQLiteParameter[] { new SQLiteParameter("@dControlId", entity.dControlId), new SQLiteParameter("@storageImageId", entity.storageImageId), new SQLiteParameter("@isLink", entity.isLink), new SQLiteParameter("@idx", entity.idx), new SQLiteParameter("@storageImageTitle", entity.storageImageTitle), new SQLiteParameter("@id", entity.id) };
        }
    }
}
