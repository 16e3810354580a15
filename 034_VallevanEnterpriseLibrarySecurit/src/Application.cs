/*
 * Wraps one authorization-manager application together with the store object that opened it.
 * Callers use it to build client contexts for Windows identities, to define, look up and delete
 * operations, and to open tasks and roles. Every lookup goes back to the live application object
 * and returns a new wrapper. The delete methods first gather the operation names listed by tasks
 * assigned to the application's roles. They then delete only matching operations that are not in
 * that set. Close and Reopen act through the shared store object.
 */
using System;
using System.Collections;
using Microsoft.Interop.Security.AzRoles;
using System.Security.Principal;

namespace Vallevan.EnterpriseLibrary.Security.AzMan
{
    	
    public class Application
    {
        /// <summary>
        /// The live application object. Reopen replaces it, so Role and Operation wrappers created
        /// earlier still refer to the previous object.
        /// </summary>
        private IAzApplication m_Application;


        /// <summary>
        /// Store object that opened the application. It is needed to close the application by name
        /// and to open it again.
        /// </summary>
        private AzAuthorizationStoreClass m_Store;

        public Application(AzAuthorizationStoreClass store, IAzApplication application)
        {
            m_Application = application;
            m_Store = store;
        }


        public void Submit()
        {
            // Persists pending changes on the application object itself, with flags 0.
            m_Application.Submit(0, null);            
        }


        public void Close()
        {
            m_Store.CloseApplication(m_Application.Name, 0);
        } 


        public void Reopen()
        {
            // The name is captured before closing so that the same application can be opened again
            // afterwards.
            string name = m_Application.Name;
            m_Store.CloseApplication(m_Application.Name, 0);
            m_Application = m_Store.OpenApplication( name, null);
        }
    
        public ClientContext GetClientContext(IIdentity identity)
        {
            WindowsIdentity wi = identity as WindowsIdentity;
            if ( wi == null)
            {
                throw new ArgumentException("Only windows identity is supported");
            }

            // The identity's token handle is widened with ToInt64 and passed as an unsigned 64-bit
            // value.
            ulong token = (ulong) wi.Token.ToInt64();
            IAzClientContext context = m_Application.InitializeClientContextFromToken(token, null);
            return new ClientContext(context);
        }


        

        /// <summary>
        /// Creates the operation, sets its id and description, and submits it so it persists. Any
        /// COMException along the way becomes an ArgumentException that names the operation and id
        /// and keeps the original as the inner exception.
        /// </summary>
        private IAzOperation CreateAzOperation(string operationName, string operationDescription, int operationId )
        {       
            try
            {
                IAzOperation op = m_Application.CreateOperation(operationName, null);
                op.OperationID = operationId;
                op.Description = operationDescription;
                op.Submit(0, null);
                return op;
            }
            catch( System.Runtime.InteropServices.COMException ex)
            {
                throw new ArgumentException(string.Format("Error when defining operation {0} with id = {1}", operationName, operationId), ex);
            }
        }

        /// <summary>
        /// Any exception from opening is swallowed and treated as absent, so a lookup failure of
        /// any kind leads to a create attempt. An operation that already exists is returned as it
        /// is: its description and id are not changed to the arguments.
        /// </summary>
        public Operation GetOrCreateOperation(string operationName, string operationDescription, int operationId)
        {
            IAzOperation op = null;
            try
            {
                op = m_Application.OpenOperation(operationName, null);
            }
            catch {}
            if ( op == null)
            {
                op = CreateAzOperation(operationName, operationDescription, operationId);
            }
            return new Operation(op);
        }

        /// <summary>
        /// Unlike GetOrCreateOperation, this never opens an existing operation; it only creates
        /// one.
        /// </summary>
        public Operation CreateOperation(string operationName, string operationDescription, int operationId )
        {
            return new Operation(CreateAzOperation(operationName, operationDescription, operationId));
        }

        public Operation GetOperation(string operationName)
        {
            IAzOperation op = m_Application.OpenOperation(operationName, null);
            return new Operation(op);
        }
        
        /// <summary>
        /// Deletes operations whose names begin with the prefix followed by '$', unless a task of
        /// some role lists them. For example, with prefix "Orders", "Orders$Read" is a candidate,
        /// but "OrdersRead" and "Orders" are not.
        /// </summary>
        public void DeleteOperationsStartsWith(string startsWith)
        {
            ArrayList opsUsed = new ArrayList();
            // Collects every operation name reachable from a role through its tasks. Duplicates do
            // no harm, because the set is only tested for membership.
            foreach (IAzRole role in m_Application.Roles)
            {
                Array tasks = role.Tasks as Array;
                for (int tIndx = 0; tIndx < tasks.Length; tIndx++)
                {
                    IAzTask task = m_Application.OpenTask(tasks.GetValue(tIndx).ToString(), null);
                    Array ops = task.Operations as Array;

                    for (int oIndx = 0; oIndx < ops.Length; oIndx++)
                    {
                        opsUsed.Add(ops.GetValue(oIndx));
                    }

                }
            }

            foreach (IAzOperation op in m_Application.Operations)
            {
                if (op.Name.StartsWith( startsWith + "$") )
                {
                    bool usesystemop = false;
                    foreach (string ousedname in opsUsed)
                    {
                        if (ousedname == op.Name)
                        {
                            usesystemop = true;
                            break;
                        }
                    }
                    if (!usesystemop)
                    {
                        m_Application.DeleteOperation(op.Name, null);
                    }
                }
            }
        }



        public Task GetTask(string name)
        {
            return new Task( m_Application.OpenTask(name, null));
        }



        /// <summary>
        /// Deletes the operation with exactly this name unless a task of some role lists it.
        /// Example: if "Read" appears in a role's task it is kept; otherwise it is removed. If no
        /// operation has that name, nothing happens.
        /// </summary>
        public void DeleteOperations(string name)
        {        
            ArrayList opsUsed = new ArrayList();
            foreach ( IAzRole role in m_Application.Roles)
            {
                Array tasks = role.Tasks as Array;
                for(int tIndx = 0; tIndx < tasks.Length; tIndx++)
                {
                    // Goes through the Task wrapper; the result is the same as the direct OpenTask
                    // call in DeleteOperationsStartsWith.
                    Task task = GetTask(tasks.GetValue(tIndx).ToString());
                    Array ops = task.Operations;
                    
                    for(int oIndx = 0; oIndx < ops.Length; oIndx++)
                    {
                        opsUsed.Add(ops.GetValue(oIndx));
                    }
                    
                }            
            }

            foreach (IAzOperation op in m_Application.Operations)
            {
                if (op.Name == name)
                {
                    bool usesystemop = false;
                    foreach (string ousedname in opsUsed)
                    {
                        if (ousedname == op.Name)
                        {
                            usesystemop = true;
                            break;
                        }
                    }
                    if (!usesystemop)
                    {
                        m_Application.DeleteOperation(op.Name, null);
                    }
                }
            }
        }

        public Role GetRole(string roleName)
        {
            IAzRole role = m_Application.OpenRole(roleName, null);            
            // The role is given this wrapper so it can open tasks and operations of the same
            // application.
            return new Role( this, role);

        }
    }
}
