/*
 * Implements the Oracle reorganization provider. Execute opens a DataStore on the configured
 * connection string and runs the gxrgza, gxrgzb and gxrgzc steps in that fixed order over that one
 * store. It then commits the store's read-write connection and disposes the store. Step messages
 * reach MessageHandler subscribers because the stored delegate is passed to each step. The other
 * properties return fixed values (Oracle, DataChange, an empty description), and
 * ConfigurationProvider forwards to the static Configuration, so setting it affects every
 * instance.
 */
using System;
using Vallevan.Data;
using Vallevan.Configuration;
using Vallevan.Reorganization;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle.Reorg
{       
    /// <summary>
    /// Reorganization class.
    /// </summary>
    public class Reorganization :  Vallevan.Reorganization.IReorganizationProvider
    {
        /// <summary>
        /// Null until a handler is added. Execute passes the delegate's value at that moment, and
        /// delegates are immutable, so handlers added after Execute starts are not seen by the
        /// steps.
        /// </summary>
        private ReorganizationMessageEventHandler _messageHandlerEvent;
        /// <summary>
        /// messageHandlerEvent
        /// </summary>
        public event Vallevan.Reorganization.ReorganizationMessageEventHandler MessageHandler
        {
            add{
                this._messageHandlerEvent += value;
            }
            remove{
                this._messageHandlerEvent -= value;
            }
        }

        /// <summary>
        /// Execute the reorganization.
        /// </summary>
        public void Execute()
        {
            DataStore ds;

            // All three steps share this store and take their read-write connection from it, so
            // their statements run on the connection committed below.
            ds = new DataStore(new OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, "_Reorganization.VallevanTransaction");
            ds.AutoCommit = true;


            // Execute array re org classes           
            ( new gxrgza(ds, _messageHandlerEvent) ).execute();
            ( new gxrgzb(ds, _messageHandlerEvent) ).execute();
            ( new gxrgzc(ds, _messageHandlerEvent) ).execute();
            // Reached only after all three steps return. An exception from any step skips both
            // this commit and Dispose.
            ds.GetReadWriteConnection().Commit();

           ds.Dispose();


        }

        /// <summary>
        /// Configuration provider.
        /// </summary>
        public IConfigurationProvider ConfigurationProvider
        {
            get{
                return (Configuration.ConfigurationProvider);
            }
            set{
               // Writes the static Configuration property, so the change is seen by every
               // instance, not just this one.
               Configuration.ConfigurationProvider = value;
            }
        }

        /// <summary>
        /// The database type this reorganization applies to.
        /// </summary>
        public DatabaseEngineType DatabaseEngineType
        {
            get{
                return DatabaseEngineType.Oracle;
            }
        }

        /// <summary>
        /// Provider description.
        /// </summary>
        public string Description
        {
            get{
                return "";
            }
        }

        /// <summary>
        /// The type of this reorganization.
        /// </summary>
        public Vallevan.Reorganization.ReorganizationType Type
        {
            get{
                return ReorganizationType.DataChange;
            }
        }                
    }
}
