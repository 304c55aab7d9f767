/*
 * Keeps one typed data set with an en-US locale and gives callers rows and views over five of its
 * tables. Each Add method creates a row from its table, copies an object's values into it with
 * DataConverting.LoadObjectToDataSet, attaches it and returns it, so callers hold a live row. The
 * view getters build a fresh DataView on one table on each call, and ClearDataSet empties every
 * table in place.
 */
using System.Data;
using System.Globalization;

using EvteNix.Global;
using Sylelor.ContentSharing.Common.Objects;

namespace EvteNix.XMLSchema
{
    /// <summary>
    /// Wraps one typed DsSylelor data set and hands out new rows and views over its tables.
    /// </summary>
    public class DataSetAPI 
    {
        private DsSylelor _dsSylelor1;
        /// <summary>
        /// The shared instance is created on the first GetInstace call; the public constructor
        /// still allows other instances, each with its own separate data set.
        /// </summary>
        private static DataSetAPI _DataSetAPIInstace;

        /// <summary>
        /// Returns the instance of the DataSetAPI class
        /// </summary>
        /// <returns></returns>
        public static DataSetAPI GetInstace()
        {
            if (_DataSetAPIInstace == null)
            {
                _DataSetAPIInstace = new DataSetAPI();
            }

            return _DataSetAPIInstace;
        }


        public DataSetAPI()
        {
            this._dsSylelor1 = new DsSylelor();
            this._dsSylelor1.DataSetName = "DsSylelor";
            // The data set's locale governs its string comparisons, sorting and filter
            // expressions, so en-US is fixed here whatever the machine's culture.
            this._dsSylelor1.Locale = new CultureInfo("en-US");
        }


        public void Dispose()
        {
            this._dsSylelor1.Dispose();
        }


        public DsSylelor DsSylelor1
        {
            get
            {
                return this._dsSylelor1;
            }
        }


        public DsSylelor.GroupTableRow AddGroup(ObjGroup objGroup)
        {
            DsSylelor.GroupTableRow row = _dsSylelor1.GroupTable.NewGroupTableRow();
            DataConverting.LoadObjectToDataSet(objGroup,row,true);
            // The row is attached only after it is filled, so table constraints are checked
            // against the copied values; a violation throws here and the row is not added.
            _dsSylelor1.GroupTable.AddGroupTableRow(row);

            return row;
        }


        /// <summary>
        /// Takes the same ObjGroup type as AddGroup but writes into the GroupAndContact table.
        /// </summary>
        public DsSylelor.GroupAndContactRow AddGroupAndContact(ObjGroup objGroup)
        {
            DsSylelor.GroupAndContactRow row = _dsSylelor1.GroupAndContact.NewGroupAndContactRow();
            DataConverting.LoadObjectToDataSet(objGroup, row, true);
            _dsSylelor1.GroupAndContact.AddGroupAndContactRow(row);
            
            return row;
        }


        /// <summary>
        /// Returns NewRow Reference
        /// </summary>
        /// <returns></returns>
        public DsSylelor.ZgClientTableRow AddContact(ObjectContactDevice objContactDevice)
        {
            DsSylelor.ZgClientTableRow row = _dsSylelor1.ZgClientTable.NewZgClientTableRow();
            DataConverting.LoadObjectToDataSet(objContactDevice, row, true);
            _dsSylelor1.ZgClientTable.AddZgClientTableRow(row);

            return row;
        }


        /// <summary>
        /// Returns NewRow Reference
        /// </summary>
        /// <returns></returns>
        public DsSylelor.ZgClientAndDeviceRow AddContactAndDevice(ObjectContactDevice objContactDevice)
        {
            DsSylelor.ZgClientAndDeviceRow row = _dsSylelor1.ZgClientAndDevice.NewZgClientAndDeviceRow();
            DataConverting.LoadObjectToDataSet(objContactDevice, row, true);
            _dsSylelor1.ZgClientAndDevice.AddZgClientAndDeviceRow(row);

            return row;
        }


        /// <summary>
        /// Returns NewRow Reference
        /// </summary>
        /// <returns></returns>
        public DsSylelor.DeviceTableRow AddDevice(ObjectContactDevice objContactDevice)
        {
            DsSylelor.DeviceTableRow newRow = _dsSylelor1.DeviceTable.NewDeviceTableRow();
            DataConverting.LoadObjectToDataSet(objContactDevice, newRow, true);
            _dsSylelor1.DeviceTable.AddDeviceTableRow(newRow);

            return newRow;
        }


        /// <summary>
        /// Removes all rows from every table while keeping the schema and the shared instance.
        /// </summary>
        public void ClearDataSet()
        {
            this._dsSylelor1.Clear();    
        }


        /// <summary>
        /// Each call returns a new unfiltered, unsorted view that reads the table directly, so
        /// later rows added to the table show up in it.
        /// </summary>
        public DataView GetGroupDataView()
        {
            DataView DV = new DataView();
            DV.Table = this._dsSylelor1.GroupTable;

            return DV;
        }


        public DataView GetDeviceDataView()
        {
            DataView DV = new DataView();
            DV.Table = this._dsSylelor1.DeviceTable;

            return DV;
        }


        public DataView GetContactDataView()
        {
            DataView DV = new DataView();
            DV.Table = this._dsSylelor1.ZgClientTable;

            return DV;
        }


        public DataView GetContactAndDeviceDataView()
        {
            DataView DV = new DataView();
            DV.Table = this._dsSylelor1.ZgClientAndDevice;

            return DV;
        }


        public DataView GetGroupAndContactDataView()
        {
            DataView DV = new DataView();
            DV.Table = this._dsSylelor1.GroupAndContact;

            return DV;
        }
     
    }

}
