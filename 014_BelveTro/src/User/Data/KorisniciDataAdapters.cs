/*
 * Creates one generated table adapter for each table of KorisniciData and binds them all to a
 * single connection, with each Fill replacing its table's rows. The Transaction property gives one
 * SqlTransaction to every adapter at once, which lets KorisniciDataAccess run a multi-table save
 * as one unit.
 */
using System.Data.SqlClient;
using BelveTro.User.Data.KorisniciDataTableAdapters;
using BelveTro.User.Data;
namespace BelveTro.User.Data
{
    public class KorisniciDataAdapters
    {
        /// <summary>
        /// The connection passed in by KorisniciDataAccess; it is shared by all adapters rather
        /// than each having its own.
        /// </summary>
        SqlConnection _connection;
        //Lets adapters get a SqlTransactions oobject from the front end
        private SqlTransaction _transaction;
        //Adapteri fill na Korisničkoj/Admin Bazi podataka
        public UserAttribTableAdapter UserAtributiAdapter;
        public UserKeyRingTableAdapter UserKeyRingAdapter;
        public DenyKeyRingTableAdapter DenyKeyRingAdapter;
        public GroupKeyTableAdapter GrupeKeysAdapter;
        public AttributesTableAdapter AtributiAdapter;
        public GroupsTableAdapter GrupeAdapter;
        public UserGroupsTableAdapter UserGroupsAdatper;
        public UserKeysTableAdapter KeyAdapter;
        public UsersAdapter UserAdapter;
        public EntitetiTableAdapter EntitetiAdapter;
        public CompanyTableAdapter CompanyAdapter;
        public VrsteIzvjestajiTableAdapter VrsteIzvjestaja;
        /// <summary>
        /// Every adapter is created first so that SetAdapters can configure them all in one place.
        /// </summary>
        public KorisniciDataAdapters(SqlConnection connection)
        {
            _connection = connection;
            AtributiAdapter = new AttributesTableAdapter();
            GrupeAdapter = new GroupsTableAdapter();
            UserGroupsAdatper = new UserGroupsTableAdapter();
            KeyAdapter = new UserKeysTableAdapter();
            UserAdapter = new UsersAdapter();
            UserAtributiAdapter = new UserAttribTableAdapter();
            UserKeyRingAdapter = new UserKeyRingTableAdapter();
            DenyKeyRingAdapter = new DenyKeyRingTableAdapter();
            GrupeKeysAdapter = new GroupKeyTableAdapter();
            EntitetiAdapter = new EntitetiTableAdapter();
            CompanyAdapter = new CompanyTableAdapter();
            VrsteIzvjestaja = new VrsteIzvjestajiTableAdapter();
            SetAdapters();
        }
        /// <summary>
        /// ClearBeforeFill makes each Fill, including FillByUserID and FillByID, replace the target
        /// table's rows instead of appending. The Get methods in KorisniciDataAccess rely on this.
        /// </summary>
        private void SetAdapters()
        {
            AtributiAdapter.ClearBeforeFill = true;
            AtributiAdapter.Connection = _connection;

            GrupeAdapter.ClearBeforeFill = true;
            GrupeAdapter.Connection = _connection;

            UserGroupsAdatper.ClearBeforeFill = true;
            UserGroupsAdatper.Connection = _connection;

            KeyAdapter.ClearBeforeFill = true;
            KeyAdapter.Connection = _connection;

            UserAdapter.ClearBeforeFill = true;
            UserAdapter.Connection = _connection;

            UserAtributiAdapter.ClearBeforeFill = true;
            UserAtributiAdapter.Connection = _connection;

            UserKeyRingAdapter.ClearBeforeFill = true;
            UserKeyRingAdapter.Connection = _connection;

            DenyKeyRingAdapter.ClearBeforeFill = true;
            DenyKeyRingAdapter.Connection = _connection;

            GrupeKeysAdapter.ClearBeforeFill = true;
            GrupeKeysAdapter.Connection = _connection;

            EntitetiAdapter.ClearBeforeFill = true;
            EntitetiAdapter.Connection = _connection;

            CompanyAdapter.ClearBeforeFill = true;
            CompanyAdapter.Connection = _connection;

            VrsteIzvjestaja.ClearBeforeFill = true;
            VrsteIzvjestaja.Connection = _connection;

        }
        /// <summary>
        /// Each assignment is copied to all twelve adapters, so an Update on any of them runs
        /// inside the same transaction. SqlClient requires that transaction to belong to the same
        /// connection the adapters use.
        /// </summary>
        public SqlTransaction Transaction
        {
            get { return _transaction; }
            set
            {
                _transaction = value;
                AtributiAdapter.Transaction = value;
                GrupeAdapter.Transaction = value;
                UserGroupsAdatper.Transaction = value;
                KeyAdapter.Transaction = value;
                UserAdapter.Transaction = value;
                UserAtributiAdapter.Transaction = value;
                UserKeyRingAdapter.Transaction = value;
                DenyKeyRingAdapter.Transaction = value;
                GrupeKeysAdapter.Transaction = value;
                EntitetiAdapter.Transaction = value;
                CompanyAdapter.Transaction = value;
                VrsteIzvjestaja.Transaction = value;
            }
        }
    }
}
