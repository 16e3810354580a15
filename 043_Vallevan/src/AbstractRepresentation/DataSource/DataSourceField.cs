namespace Vallevan.AbstractRepresentation.DataSource
{
    /// <summary>
    /// The data a layout field shows: the object (attribute) of the data source it is bound to.
    /// </summary>
    public class DataSourceField
    {
        private DataSourceObject dataObject = new DataSourceObject();

        public DataSourceObject Object
        {
            get { return dataObject; }
            set { dataObject = value; }
        }
    }
}
