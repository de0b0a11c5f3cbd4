// Stand-in for the maker's SLib.TDData.Core library (not to be had): the command, transaction and
// parameter types of the data access; JalneNia.DatabaseProvider implements them on MySqlConnector.
using System;
using System.Collections.Generic;
using System.Data;

namespace SLib.TDData.Core
{
    public interface ITDTransaction
    {
        /// <summary>
        /// Ends the transaction; once it has ended, a further Commit or Rollback does nothing.
        /// </summary>
        void Commit();

        void Rollback();
    }

    public interface ITDCommand : IDisposable
    {
        string CommandText { get; }

        string DBObjectName { get; }

        IEnumerable<TDDataParameter> Parameters { get; }

        object ExecuteScalar();

        int ExecuteNonQuery();

        void Prepare();
    }

    public class TDDataParameter : IDbDataParameter
    {
        /// <summary>
        /// Object stands for a type left to the value.
        /// </summary>
        public DbType DbType { get; set; } = DbType.Object;

        public ParameterDirection Direction { get; set; } = ParameterDirection.Input;

        public bool IsNullable => true;

        public string ParameterName { get; set; }

        public string SourceColumn { get; set; }

        public DataRowVersion SourceVersion { get; set; }

        public object Value { get; set; }

        public byte Precision { get; set; }

        public byte Scale { get; set; }

        public int Size { get; set; }
    }

    public enum DBType
    {
        String,
        VARCHAR,
        Long,
        LongInt,
        Int64,
        BIGINT,
        Int32,
        Boolean,
        Bool,
        BIT,
        Decimal,
        Money,
        Amount,
        DateTime,
        Date,
    }

    public enum TransactionType
    {
        ReadWrite,
    }
}
