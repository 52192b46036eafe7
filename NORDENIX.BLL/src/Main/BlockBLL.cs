/*
 * Loads time blocks through BlockDAL as a DataTable and turns each row into a Block keyed by
 * BlockCode, either in a Dictionary or in a SortedList. The SortedList property builds its list on
 * first use and keeps it for the life of the object. Inserts and deletes pass a delegate to the
 * base class's TransactionalAccessTemplateMethod.
 */
using NORDENIX.DAL.Main;
using NORDENIX.MODEL.Main;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;

namespace NORDENIX.BLL.Main
{
    public class BlockBLL : BaseBLL
    {
        private BlockDAL _blockDAL;
        /// <summary>
        /// This cache is assigned only by the SortedList getter and is never reset, so inserts or
        /// deletes made later through this object do not appear in it.
        /// </summary>
        private SortedList<string, Block> _sortedList;//Block Code As Key

        public BlockBLL()
        {
            _blockDAL = new BlockDAL();
        }

        /// <summary>
        /// The first get loads every block; later gets return the same list without another query.
        /// </summary>
        public SortedList<string, Block> SortedList
        {
            get
            {
                if (_sortedList == null)
                    _sortedList = GetSortedList();
                return _sortedList;
            }
        }

        protected override Database GetDataBase()
        {
            return _blockDAL.CreateDB();
        }

        public DataTable GetBlocks()
        {
            return _blockDAL.GetBlocks(GetDataBase());
        }

        /// <summary>
        /// A duplicate BlockCode in the table makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public Dictionary<string, Block> GetDictionary()
        {
            Dictionary<string, Block> dictionary = new Dictionary<string, Block>();
            foreach (DataRow dataRow in GetBlocks().Rows)
            {
                Block block = new Block(dataRow);
                dictionary.Add(block.BlockCode, block);
            }
            return dictionary;
        }

        /// <summary>
        /// Keys are ordered by the default string comparer, so "B10" sorts before "B2"; a duplicate
        /// code throws as in GetDictionary.
        /// </summary>
        public SortedList<string, Block> GetSortedList()
        {
            SortedList<string, Block> sortedList = new SortedList<string, Block>();
            foreach (DataRow dataRow in GetBlocks().Rows)
            {
                Block block = new Block(dataRow);
                sortedList.Add(block.BlockCode, block);
            }
            return sortedList;
        }

        public bool InsertBlock(Block block)
        {
            return TransactionalAccessTemplateMethod(new TransactionalAccessTemplateMethodAction(delegate (Database database, DbTransaction dbTransaction)
            {
                return _blockDAL.InsertBlock(block, database, dbTransaction);
            }));
        }

        public bool DeleteBlock(string blockCode)
        {
            return TransactionalAccessTemplateMethod(new TransactionalAccessTemplateMethodAction(delegate (Database database, DbTransaction dbTransaction)
            {
                return _blockDAL.DeleteBlock(blockCode, database, dbTransaction);
            }));
        }

        /// <summary>
        /// Removes every block in one transactional call and leaves the cached SortedList
        /// unchanged.
        /// </summary>
        public bool DeleteAllBlocks()
        {
            return TransactionalAccessTemplateMethod(new TransactionalAccessTemplateMethodAction(delegate (Database database, DbTransaction dbTransaction)
            {
                return _blockDAL.DeleteAllBlocks(database, dbTransaction);
            }));
        }
    }
}
