/*
 * Turns business framework metadata into C# source, through CodeDOM, for data adapter classes that
 * copy values between typed DataSet rows and arrays of data objects. Each framework object gets
 * one class. Every level in the object's metadata tree gets a <Level>ToDataRow method and a
 * DataRowTo<Level> method, and DataSetTo<ObjectName> walks the DataSet's parent-child relations,
 * calling those per-level methods. For ClassAsynch objects, two <ObjectName>ToDataSet overloads
 * are added that rebuild a DataSet from each element's Original and Current values, so ADO.NET row
 * states record the changes. The generated pieces depend on shared naming conventions: idx<Level>
 * loop indexes, <Level>Rows child arrays, Parent_Child relation names and the Original/Current
 * prefixes.
 */
using System.IO;
using Microsoft.CSharp;
using System.CodeDom;
using System.CodeDom.Compiler;

using Vallevan.Metadata;
using Vallevan.AddIns.Helper;

namespace Vallevan.AddIns.WrapperGenerator
{
    public class MarshallerGenerator
    {
        public MarshallerGenerator()
        {
        }
        /// <summary>
        /// Writes one file per framework object, containing the namespace, imports and a class
        /// named after the object's data adapter, whose members the other Generate overload
        /// builds.
        /// </summary>
        public void Generate(BusinessFramework businessFramework)
        {
            // Each object gets its own compile unit, namespace and output file, and nothing
            // carries over between iterations; an exception for one object stops the loop with
            // earlier files already written.
            foreach(FrameworkObject fo in businessFramework.ObjectCollection)
            {
                CodeCompileUnit cu = new System.CodeDom.CodeCompileUnit();
                // The namespace is the owning framework's namespace plus ".Data"; for example, a
                // framework namespace Shop.Orders yields Shop.Orders.Data.
                CodeNamespace ns = new CodeNamespace(fo.BusinessFramework.Namespace + ".Data");
                cu.Namespaces.Add(ns);
				
                // System.Data is imported because the generated members declare DataRow[] locals
                // by the short type name.
                ns.Imports.Add(new CodeNamespaceImport("System"));
                ns.Imports.Add(new CodeNamespaceImport("System.Data"));
				
                CodeTypeDeclaration outputClass = new CodeTypeDeclaration(fo.DataAdapterName);
                ns.Types.Add(outputClass);
                // Members must be added before the unit is written, since the provider serializes
                // only what the tree holds at that moment.
                Generate(fo, outputClass);
				
                string fileShortName = fo.Metadata.DataAdapterName + ".cs";
                // The output directory is a fixed absolute path and is created if absent;
                // StreamWriter overwrites any existing file of the same name.
                string fileName = "c:\\Tests\\WindowsApplication6\\" + fileShortName;
                Directory.CreateDirectory(Path.GetDirectoryName(fileName));

                using (TextWriter tw2 = new StreamWriter(fileName))
                {
                    new CSharpCodeProvider().CreateGenerator().GenerateCodeFromCompileUnit(cu, tw2, new CodeGeneratorOptions());
                }
            }
			
        }
        /// <summary>
        /// Generated member order follows the call order here: all &lt;Level&gt;ToDataRow methods
        /// depth first, then all DataRowTo&lt;Level&gt; methods, then DataSetTo&lt;ObjectName&gt;,
        /// then, for ClassAsynch only, the two ToDataSet overloads.
        /// </summary>
        public void Generate(FrameworkObject fo, CodeTypeDeclaration outputClass)
        {
            FromClassToDataRows(outputClass, fo, fo.Metadata.RootLevel);
            FromDataRowsToClass(outputClass, fo, fo.Metadata.RootLevel);
            outputClass.Members.Add(GenerateDataSetToClass(fo));
            // Both overloads are added together because the one-argument ToDataSet from
            // GenerateClassToDataSet only forwards to the two-argument one from
            // GenerateSetOriginal.
            if (fo.ObjectType == ObjectType.ClassAsynch)
            {
                outputClass.Members.Add(GenerateSetOriginal(fo));
                outputClass.Members.Add(GenerateClassToDataSet(fo));
            }
        }
		
        /// <summary>
        /// Emits statements that create a row with dataSet.&lt;Level&gt;.New&lt;Level&gt;Row(),
        /// copy each attribute from objName into it, and add it. It then loops over each child
        /// array and recurses with objName.&lt;Child&gt;[idx&lt;Child&gt;]. Each row is filled
        /// before its Add call, and child rows are emitted only after their parent row is added.
        /// </summary>
        private void FromClassToDataSetLevel(CodeStatementCollection statements,FrameworkObject fo, Level level, CodeExpression objName)
        {
            string newDSObjectName = level.Name+"Row";
            string newDSObjectNameLocal = CodeDomHelper.LocalVariableName(newDSObjectName);
            statements.Add(new CodeVariableDeclarationStatement(fo.DataSetName+"."+newDSObjectName,newDSObjectNameLocal,
                new CodeMethodInvokeExpression(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("dataSet"),level.Name),"New"+newDSObjectName)));

            foreach(AttributeItem item in level.AttributeItems)
            {
                statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(newDSObjectNameLocal),item.Name),new CodeFieldReferenceExpression(objName,item.Name)));
            }

            statements.Add(new CodeMethodInvokeExpression(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("dataSet"),level.Name),"Add"+newDSObjectName,new CodeVariableReferenceExpression(newDSObjectNameLocal)));

            foreach(Level item in level.LevelItems)
            {
                // Index names come from the child level's name; a child level Line gives idxLine,
                // which keeps nested loops for different levels apart.
                string index = "idx"+item.Name;
                CodeIterationStatement cis = new CodeIterationStatement();
                cis.InitStatement = new CodeVariableDeclarationStatement(typeof(int),index,new CodePrimitiveExpression(0));
                cis.TestExpression = new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(index),CodeBinaryOperatorType.LessThan,new CodePropertyReferenceExpression(new CodeFieldReferenceExpression(objName,item.Name),"Length"));
                cis.IncrementStatement = CodeDomHelper.PostIncrement(index,1);

                FromClassToDataSetLevel(cis.Statements,fo,item,new CodeArrayIndexerExpression(new CodeFieldReferenceExpression(objName,item.Name),new CodeVariableReferenceExpression(index)));
                statements.Add(cis);
            }
        }
		
        /// <summary>
        /// Adds one method per level, recursing through the whole tree, and adds all of them as
        /// flat members of the same class. The generated &lt;Level&gt;ToDataRow(row, obj) copies
        /// each attribute from obj's fields onto the typed row's same-named properties. It does not
        /// handle child levels, which get their own methods.
        /// </summary>
        private void FromClassToDataRows(CodeTypeDeclaration outputClass,FrameworkObject fo, Level level)
        {
            string dsObjectName = level.Name+"Row";
            string dsObjectNameLocal = CodeDomHelper.LocalVariableName(dsObjectName);
            string dataObjectName = GetDataObjectRowName(level);
            string dataObjectClass = Settings.GetObjectDataFullClass(fo,level);
            string dataObjectSetClass = fo.DataSetFullName + "." + level.Name + "Row";
            // This parameter name equals dsObjectNameLocal, since both derive from <Level>Row.
            // That match is what makes the assignments below write to the parameter.
            string dataObjectSetClassLocal = CodeDomHelper.LocalVariableName(level.Name+"Row");
			
            CodeMemberMethod cmem = new CodeMemberMethod();
            outputClass.Members.Add(cmem);
            cmem.Name = level.Name+"ToDataRow";
            cmem.Parameters.Add(new CodeParameterDeclarationExpression(dataObjectSetClass ,dataObjectSetClassLocal));
            cmem.Parameters.Add(new CodeParameterDeclarationExpression(Settings.GetObjectDataClassInstanceName(fo,level),dataObjectName));
            foreach(AttributeItem item in level.AttributeItems)
            {
                cmem.Statements.Add(new CodeAssignStatement(
                    new CodePropertyReferenceExpression(
                        new CodeVariableReferenceExpression(dsObjectNameLocal),
                        item.Name),
                    new CodeFieldReferenceExpression(
                        new CodeVariableReferenceExpression(dataObjectName),
                        item.Name)));
            }
            foreach(Level item in level.LevelItems)
            {
                FromClassToDataRows(outputClass,fo,item);
            }
        }
        /// <summary>
        /// Generates DataRowTo&lt;Level&gt;(row, obj) for every level, copying each attribute from
        /// the row's property into obj's same-named field. It iterates the same AttributeItems as
        /// FromClassToDataRows, so for any level the two generated methods copy the same set of
        /// names in opposite directions.
        /// </summary>
        private void FromDataRowsToClass(CodeTypeDeclaration outputClass,FrameworkObject fo, Level level)
        {
            string dsObjectName = level.Name+"Row";
            string dsObjectNameLocal = CodeDomHelper.LocalVariableName(dsObjectName);
            string dataObjectName = GetDataObjectRowName(level);
            string dataObjectClass = Settings.GetObjectDataFullClass(fo,level);
            string dataObjectSetClass = fo.DataSetFullName + "." + level.Name + "Row";
            string dataObjectSetClassLocal = CodeDomHelper.LocalVariableName(level.Name+"Row");
			
            CodeMemberMethod cmem = new CodeMemberMethod();
            outputClass.Members.Add(cmem);
            cmem.Name = "DataRowTo"+level.Name;
            cmem.Parameters.Add(new CodeParameterDeclarationExpression(dataObjectSetClass ,dataObjectSetClassLocal));
            cmem.Parameters.Add(new CodeParameterDeclarationExpression(Settings.GetObjectDataClassInstanceName(fo,level),dataObjectName));
            foreach(AttributeItem item in level.AttributeItems)
            {
                cmem.Statements.Add(new CodeAssignStatement(
                    new CodeFieldReferenceExpression(
                        new CodeVariableReferenceExpression(dataObjectName),
                        item.Name),
                    new CodePropertyReferenceExpression(
                    new CodeVariableReferenceExpression(dsObjectNameLocal),
                    item.Name)));
            }
            foreach(Level item in level.LevelItems)
            {
                FromDataRowsToClass(outputClass,fo,item);
            }
        }
		
        /// <summary>
        /// Emits statements that fill the object at objName from the typed row rowName and then
        /// build its children. For each child level it fetches child rows through the relation
        /// parentLevel_Child, sizes the child array to that count, creates each element, casts its
        /// row to the typed row class and recurses.
        /// </summary>
        private void FromClassToDataSet(CodeStatementCollection statements, FrameworkObject fo, Level level, CodeExpression objName, CodeExpression rowName,string parentLevel)
        {
            string dsObjectName = level.Name+"Row";
            string dsObjectNameLocal = CodeDomHelper.LocalVariableName(dsObjectName);
            statements.Add(new CodeMethodInvokeExpression(CodeDomHelper.thisexp,"DataRowTo"+level.Name,
                new CodeVariableReferenceExpression(dsObjectNameLocal),objName));
            foreach(AttributeItem item in level.AttributeItems)
            {
                statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(objName,item.Name),new CodeFieldReferenceExpression(rowName,item.Name)));
            }

            foreach(Level item in level.LevelItems)
            {
                // The relation name accumulates along the path: with parentLevel Order and child
                // Line it is Order_Line, and that string is passed down, so a grandchild Tax is
                // looked up as Order_Line_Tax.
                string fieldName = parentLevel + "_"+item.Name;
                string collectionName = item.Name + "Rows";
				
                statements.Add(new CodeVariableDeclarationStatement(new CodeTypeReference("DataRow",1),
                    collectionName,
                    new CodeMethodInvokeExpression(rowName,"GetChildRows",new CodePrimitiveExpression(fieldName))));
				
                // The child array length comes from the fetched row count. A parent with no child
                // rows therefore gets an empty array rather than null, and the loop below runs
                // zero times.
                statements.Add (new CodeAssignStatement(new CodeFieldReferenceExpression(objName,item.Name),
                    new CodeArrayCreateExpression(item.Name,new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(item.Name+"Rows"),"Length"))));
				
                string index = "idx"+item.Name;
                CodeIterationStatement cis = new CodeIterationStatement();
                cis.InitStatement = new CodeVariableDeclarationStatement(typeof(int),index,new CodePrimitiveExpression(0));
                cis.TestExpression = new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(index),CodeBinaryOperatorType.LessThan,new CodePropertyReferenceExpression(new CodeFieldReferenceExpression(objName,item.Name),"Length"));
                cis.IncrementStatement = CodeDomHelper.PostIncrement(index,1);

                cis.Statements.Add(new CodeAssignStatement(new CodeArrayIndexerExpression(new CodeFieldReferenceExpression(objName,item.Name),new CodeVariableReferenceExpression(index)),new CodeObjectCreateExpression(item.Name,CodeDomHelper.EmptyExpressionList)));

                // GetChildRows returns untyped DataRow objects; casting to the typed <Child>Row
                // class lets the recursive level reach its columns as properties.
                cis.Statements.Add (new CodeVariableDeclarationStatement(
                    fo.DataSetName+"."+item.Name + "Row",
                    CodeDomHelper.LocalVariableName(item.Name)+"Row",
                    new CodeCastExpression(fo.DataSetName+"."+item.Name + "Row",
                    new CodeArrayIndexerExpression(new CodeVariableReferenceExpression(item.Name+"Rows"),new CodeVariableReferenceExpression(index)))));

                FromClassToDataSet(cis.Statements,fo,item,new CodeArrayIndexerExpression(new CodeFieldReferenceExpression(objName,item.Name),new CodeVariableReferenceExpression(index)),
                    new CodeVariableReferenceExpression(CodeDomHelper.LocalVariableName(item.Name)+"Row"),fieldName);
				
                statements.Add(cis);


            }


        }
		
        /// <summary>
        /// Generates &lt;ObjectName&gt;ToDataSet(data[]) returning the typed DataSet. The body
        /// declares dataSet, passes the array and then dataSet to the two-argument overload, and
        /// returns dataSet. That argument order must match the overload's parameter order for the
        /// call to bind.
        /// </summary>
        private CodeMemberMethod GenerateClassToDataSet(FrameworkObject fo)
        {
            CodeMemberMethod cmem = new CodeMemberMethod();
            cmem.Name = fo.ObjectName+"ToDataSet";
            cmem.ReturnType = new CodeTypeReference(fo.DataSetFullName);
            cmem.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(new CodeTypeReference(Settings.GetObjectDataFullClass(fo, fo.Metadata.RootLevel)),1),GetDataObjectName(fo.Metadata.RootLevel)));
            cmem.Statements.Add(CodeDomHelper.DeclareVariable(fo.DataSetFullName,"dataSet"));
            cmem.Statements.Add(new CodeMethodInvokeExpression(CodeDomHelper.thisexp,fo.ObjectName+"ToDataSet",
                new CodeVariableReferenceExpression(GetDataObjectName(fo.Metadata.RootLevel)),new CodeVariableReferenceExpression("dataSet")));
            cmem.Statements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression("dataSet")));

            return cmem;
        }
        /// <summary>
        /// Emits a loop that reproduces each element's change state in dataSet. An element with an
        /// Original value is added as a row built from Original and accepted. It is then either
        /// overwritten from currentObjectExpression, which marks the row Modified, or deleted when
        /// Current is null. An element without Original is added from Current and stays Added.
        /// </summary>
        private void SetOriginalLevel(CodeStatementCollection statements, FrameworkObject fo, Level level, CodeExpression levelObjectExpression, CodeExpression currentObjectExpression)
        {
            string index = "idx"+level.Name;
            string dataObjectRowName = GetDataObjectRowName(level);
            string dataObjectClass = Settings.GetObjectDataFullClass(fo,level);
            string dataObjectSetClass = fo.DataSetFullName + "." + level.Name + "Row";
            string dataObjectSetClassLocal = CodeDomHelper.LocalVariableName(level.Name+"Row");
            string dataMethodName = level.Name+"Row";
            // SimpleFor bounds the loop by the array's Length with the index idx<Level>. The child
            // recursion below relies on that exact name when it builds the child's current-value
            // expression.
            CodeIterationStatement cis = CodeDomHelper.SimpleFor(index,new CodePropertyReferenceExpression(levelObjectExpression,"Length"));
            statements.Add(cis);
            cis.Statements.Add(new CodeVariableDeclarationStatement(dataObjectClass,
                dataObjectRowName,
                new CodeArrayIndexerExpression(levelObjectExpression,new CodeVariableReferenceExpression(index))));

            CodeConditionStatement ccs;
            cis.Statements.Add(ccs =new CodeConditionStatement(
                new CodeBinaryOperatorExpression(
                    new CodePropertyReferenceExpression(
                    new CodeVariableReferenceExpression(dataObjectRowName)
                    ,GetOriginalFieldValue(level)),
                    CodeBinaryOperatorType.IdentityInequality,
                    CodeDomHelper.nullexp)));
            // The row local is declared inside the true branch. The false branch declares the same
            // name again in its own scope, so the generated declarations do not clash.
            GenerateAddRow(ccs.TrueStatements,dataObjectSetClass,dataObjectSetClassLocal,level,dataMethodName,dataObjectRowName, GetOriginalFieldValue(level));
            
            // AcceptChanges must come after the add and before the Current copy or Delete. It
            // makes the Original values the row's baseline, so later edits are recorded against
            // them instead of the row just counting as new.
            ccs.TrueStatements.Add(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression(dataObjectSetClassLocal),"AcceptChanges",CodeDomHelper.EmptyExpressionList));
            
            CodeConditionStatement ccs2;
            ccs.TrueStatements.Add(ccs2 = new CodeConditionStatement(
                new CodeBinaryOperatorExpression(
                new CodePropertyReferenceExpression(
                new CodeVariableReferenceExpression(dataObjectRowName)
                ,GetCurrentFieldValue(level))   ,
                CodeBinaryOperatorType.IdentityInequality,
                CodeDomHelper.nullexp)));
            ccs2.TrueStatements.Add(CallLevelToDataRow(level,dataObjectSetClassLocal,dataObjectRowName,currentObjectExpression));
            // Delete on an accepted row marks it Deleted while keeping its original values, which
            // is how an element with Original but no Current is represented.
            ccs2.FalseStatements.Add(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression(dataObjectSetClassLocal),"Delete",CodeDomHelper.EmptyExpressionList));
            

            GenerateAddRow(ccs.FalseStatements,dataObjectSetClass,dataObjectSetClassLocal,level,dataMethodName,dataObjectRowName, GetCurrentFieldValue(level));
            

            // Child loops are emitted after the if/else inside the parent's loop body, so children
            // are processed for every parent element, with or without an Original. Each child's
            // array is <row>.<Child>, and its current value is
            // <row>.<Child>[idx<Child>].Current<Child>.
            foreach(Level item in level.LevelItems)
            {
                SetOriginalLevel(cis.Statements,fo,item,new CodeFieldReferenceExpression(
                    new CodeVariableReferenceExpression(dataObjectRowName),item.Name),
                    new CodeFieldReferenceExpression(new CodeArrayIndexerExpression(
                    new CodeFieldReferenceExpression(new CodeVariableReferenceExpression(dataObjectRowName),item.Name),
                    new CodeVariableReferenceExpression("idx"+item.Name)),GetCurrentFieldValue(item)));
            }
        }
        /// <summary>
        /// Emits the typed-DataSet add sequence. New&lt;Level&gt;Row() creates a detached row with
        /// the table's schema, &lt;Level&gt;ToDataRow fills it from dataObjectRowName.fieldToSet,
        /// and Add&lt;Level&gt;Row attaches it. For level Order and fieldToSet OriginalOrder, the
        /// calls are NewOrderRow, OrderToDataRow(row, element.OriginalOrder) and AddOrderRow.
        /// </summary>
        private void GenerateAddRow(CodeStatementCollection statements,string dataSetRowClass, string dataSetRowObject, Level level,string dataSetRowClassInDataset, string dataObjectRowName, string fieldToSet)
        {

            statements.Add(new CodeVariableDeclarationStatement(dataSetRowClass,dataSetRowObject,
                new CodeMethodInvokeExpression(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("dataSet"),level.Name),"New"+dataSetRowClassInDataset)));
            statements.Add(CallLevelToDataRow(level,dataSetRowObject,dataObjectRowName,fieldToSet));
            statements.Add(new CodeMethodInvokeExpression(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("dataSet"),level.Name),"Add"+dataSetRowClassInDataset,
                new CodeVariableReferenceExpression(dataSetRowObject)));
        }

        /// <summary>
        /// Turns a member name on the loop variable into a field expression and defers to the
        /// expression overload.
        /// </summary>
        private CodeExpression CallLevelToDataRow(Level level, string dataSetRowObject, string dataObjectRowName, string fieldToSet) 
        {
            return CallLevelToDataRow
                (level, dataSetRowObject, dataObjectRowName,
                new CodeFieldReferenceExpression(new CodeVariableReferenceExpression(dataObjectRowName),fieldToSet));
        }

        /// <summary>
        /// Only emits the call. The &lt;Level&gt;ToDataRow method it names is produced for every
        /// level by FromClassToDataRows.
        /// </summary>
        private CodeExpression CallLevelToDataRow(Level level, string dataSetRowObject, string dataObjectRowName, CodeExpression expressionToSet) 
        {
            return new CodeMethodInvokeExpression(CodeDomHelper.thisexp,level.Name+"ToDataRow",
                new CodeVariableReferenceExpression(dataSetRowObject),expressionToSet);
        }
        /// <summary>
        /// Generates the void &lt;ObjectName&gt;ToDataSet(data[], dataSet), which fills the
        /// supplied DataSet instead of creating one; SetOriginalLevel supplies the whole body,
        /// starting at the root level.
        /// </summary>
        private CodeMemberMethod GenerateSetOriginal(FrameworkObject fo)
        {
            CodeMemberMethod cmem = new CodeMemberMethod();
            cmem.Name = fo.ObjectName+"ToDataSet";
            cmem.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(new CodeTypeReference(Settings.GetObjectDataFullClass(fo, fo.Metadata.RootLevel)),1),GetDataObjectName(fo.Metadata.RootLevel)));
            cmem.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(fo.DataSetFullName),"dataSet"));
			
			
            // For the root, the current value is read as Current<Root> on a variable named from
            // <Root>DataRow; deeper levels get theirs from the recursion in SetOriginalLevel.
            SetOriginalLevel(cmem.Statements,fo,fo.Metadata.RootLevel,new CodeVariableReferenceExpression (GetDataObjectName(fo.Metadata.RootLevel)),
                new CodeFieldReferenceExpression (new CodeVariableReferenceExpression(CodeDomHelper.LocalVariableName(fo.Metadata.RootLevel.Name+"DataRow")), GetCurrentFieldValue(fo.Metadata.RootLevel)));
			
            return cmem;
        }

        /// <summary>
        /// Generates DataSetTo&lt;ObjectName&gt;(dataSet), which returns an array of root data
        /// objects built from the root table's rows, with children attached through the relations.
        /// It returns the local that GenerateDataSetToClassMainLevel declares under
        /// GetDataObjectName(root), so both must use the same naming.
        /// </summary>
        private CodeMemberMethod GenerateDataSetToClass(FrameworkObject fo)
        {
            CodeMemberMethod cmem = new CodeMemberMethod();
            cmem.Name = "DataSetTo" + fo.ObjectName;
            cmem.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(fo.DataSetFullName),"dataSet"));
            cmem.ReturnType = GetDataClassArrayType(fo,fo.Metadata.RootLevel);
            GenerateDataSetToClassMainLevel(cmem.Statements, fo,fo.Metadata.RootLevel, null);
            cmem.Statements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression(GetDataObjectName(fo.Metadata.RootLevel))));
            return cmem;

        }


        /// <summary>
        /// Handles only the root level, since both the array type and its size,
        /// dataSet.&lt;Root&gt;.Count, come from the root. A root table with 3 rows gives a
        /// 3-element result, with idx&lt;Root&gt; running 0, 1, 2.
        /// </summary>
        private void GenerateDataSetToClassMainLevel(CodeStatementCollection statements, FrameworkObject fo, Level level, CodeExpression baseElement)
        {
            statements.Add(new CodeVariableDeclarationStatement(
                GetDataClassArrayType(fo,fo.Metadata.RootLevel),
                GetDataObjectName(level),
                new CodeArrayCreateExpression(Settings.GetObjectDataFullClass(fo, level),
                new CodePropertyReferenceExpression(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("dataSet"),fo.Metadata.RootLevel.Name),"Count")))
                );

            string index = "idx"+level.Name;
            CodeExpression newInstance = new CodeVariableReferenceExpression(GetDataObjectName(level));
            CodeExpression expression = new CodeArrayIndexerExpression(newInstance,new CodeVariableReferenceExpression(index));

            CodeIterationStatement cis = CodeDomHelper.SimpleFor(index,new CodePropertyReferenceExpression(newInstance,"Length"));
            statements.Add(cis);
            cis.Statements.Add(new CodeAssignStatement(expression,
                        new CodeObjectCreateExpression(Settings.GetObjectDataFullClass(fo, level),CodeDomHelper.EmptyExpressionList)));
            CodeExpression lastClassExpression = null;
            // For ClassAsynch, each element is a wrapper: Current<Level> gets a new instance
            // object and Original<Level> is assigned from it. Otherwise the element itself
            // receives the row values.
            if (fo.ObjectType == ObjectType.ClassAsynch)
            {
                lastClassExpression = new CodeFieldReferenceExpression(expression,GetCurrentFieldValue(level));
                CodeExpression originalExpression = new CodeFieldReferenceExpression(expression,GetOriginalFieldValue(level));
                cis.Statements.Add(new CodeAssignStatement(lastClassExpression,
                    new CodeObjectCreateExpression(Settings.GetObjectDataClassInstanceName(fo, level),CodeDomHelper.EmptyExpressionList)));
                // Original is assigned from Current after Current is created and before the
                // DataRowTo call below copies the row values in.
                cis.Statements.Add(new CodeAssignStatement(originalExpression,lastClassExpression));
            }
            else
                lastClassExpression = expression;

            // Root rows are read by index directly from the typed table as dataSet.<Level>[idx],
            // which yields a typed row that DataRowTo<Level> accepts.
            CodeExpression rowexpression = new CodeArrayIndexerExpression(
                new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("dataSet"),
                level.Name),new CodeVariableReferenceExpression(index));       
            if (fo.ObjectType == ObjectType.ClassAsynch)
                cis.Statements.Add(new CodeMethodInvokeExpression(CodeDomHelper.thisexp,"DataRowTo"+level.Name,rowexpression,lastClassExpression));
            else
                cis.Statements.Add(new CodeMethodInvokeExpression(CodeDomHelper.thisexp,"DataRowTo"+level.Name,rowexpression,expression));
            

            foreach(Level subLevel in level.LevelItems)
            {
                // The <Child>Rows array must be declared before the recursion, because
                // GenerateDataSetToClassLevel emits code that uses that name for sizing and
                // casting. The relation name is <Level>_<Child>, for example Order_Line.
                string fieldName = level.Name + "_"+subLevel.Name;
                string collectionName = subLevel.Name + "Rows";
				
                cis.Statements.Add(new CodeVariableDeclarationStatement(new CodeTypeReference("DataRow",1),
                    collectionName,
                    new CodeMethodInvokeExpression(rowexpression,"GetChildRows",new CodePrimitiveExpression(fieldName))));
                GenerateDataSetToClassLevel(cis.Statements, fo,subLevel, expression);
            }
        }
        /// <summary>
        /// Emits code for a non-root level under baseElement. It sizes baseElement.&lt;Level&gt;
        /// from &lt;Level&gt;Rows.Length, then for each index creates the element, creates and
        /// fills the target object, and recurses into grandchildren.
        /// </summary>
        private void GenerateDataSetToClassLevel(CodeStatementCollection statements, FrameworkObject fo, Level level, CodeExpression baseElement)
        {
            statements.Add(new CodeAssignStatement(new CodeFieldReferenceExpression(baseElement,level.Name),
                new CodeArrayCreateExpression(Settings.GetObjectDataFullClass(fo, level),
                new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(level.Name+"Rows"),"Length")))
                );

            string index = "idx"+level.Name;
            CodeExpression newInstance = new CodeFieldReferenceExpression(baseElement,level.Name);
            CodeExpression expression = new CodeArrayIndexerExpression(newInstance,new CodeVariableReferenceExpression(index));

            CodeIterationStatement cis = CodeDomHelper.SimpleFor(index,new CodePropertyReferenceExpression(newInstance,"Length"));
            statements.Add(cis);
            cis.Statements.Add(new CodeAssignStatement(expression,
                new CodeObjectCreateExpression(Settings.GetObjectDataFullClass(fo, level),CodeDomHelper.EmptyExpressionList)));

            CodeExpression lastClassExpression = null;
            if (fo.ObjectType == ObjectType.ClassAsynch)
            {
                lastClassExpression = new CodeFieldReferenceExpression(expression,GetCurrentFieldValue(level));
            }
            else
                lastClassExpression = expression;

            // For ClassAsynch, the new instance object goes into Current<Level>. Otherwise
            // lastClassExpression is the array element itself, so the element created just above
            // is replaced by an object of the instance class.
            cis.Statements.Add(new CodeAssignStatement(lastClassExpression,
                new CodeObjectCreateExpression(Settings.GetObjectDataClassInstanceName(fo, level),CodeDomHelper.EmptyExpressionList)));
				
            if (fo.ObjectType == ObjectType.ClassAsynch)
            {
                CodeExpression originalExpression = new CodeFieldReferenceExpression(expression,GetOriginalFieldValue(level));
                cis.Statements.Add(new CodeAssignStatement(originalExpression,lastClassExpression));
            }
						
            // The row is cast from the untyped DataRow array to the typed row class under
            // DataSetFullName so it can be passed to DataRowTo<Level>.
            cis.Statements.Add (new CodeVariableDeclarationStatement(
                fo.DataSetFullName + "."+level.Name + "Row",
                CodeDomHelper.LocalVariableName(level.Name)+"Row",
                new CodeCastExpression(fo.DataSetFullName+"."+level.Name + "Row",
                new CodeArrayIndexerExpression(new CodeVariableReferenceExpression(level.Name+"Rows"),new CodeVariableReferenceExpression(index)))));
				
            CodeExpression ex = new CodeVariableReferenceExpression(CodeDomHelper.LocalVariableName(level.Name)+"Row");
            cis.Statements.Add(new CodeMethodInvokeExpression(CodeDomHelper.thisexp,"DataRowTo"+level.Name,ex,lastClassExpression));
				
            foreach(Level item in level.LevelItems)
            {
                // Grandchild relation names use only this level and the child, for example
                // Line_Tax, whatever the parent's name.
                string fieldName = level.Name + "_"+item.Name;
                string collectionName = item.Name + "Rows";
				
                cis.Statements.Add(new CodeVariableDeclarationStatement(new CodeTypeReference("DataRow",1),
                    collectionName,
                    new CodeMethodInvokeExpression(ex,"GetChildRows",new CodePrimitiveExpression(fieldName))));
                GenerateDataSetToClassLevel(cis.Statements, fo,item, expression);
            }
        }
		
        private CodeTypeReference GetDataClassArrayType(FrameworkObject fo, Level level)
        {
            return new CodeTypeReference(Settings.GetObjectDataFullClass(fo, level),1);
        }
        /// <summary>
        /// The generated code reads and writes wrapper members by these names; for level Order they
        /// are OriginalOrder and CurrentOrder.
        /// </summary>
        public static string GetOriginalFieldValue(Level level)
        {
            return "Original"+level.Name;
        }
        public static string GetCurrentFieldValue(Level level)
        {
            return "Current"+level.Name;
        }
        /// <summary>
        /// Names the array parameter or local holding a level's data objects, derived from
        /// &lt;Level&gt;Data through CodeDomHelper.LocalVariableName; GetDataObjectRowName appends
        /// Row to name a single element.
        /// </summary>
        private string GetDataObjectName(Level level)
        {
            return CodeDomHelper.LocalVariableName(level.Name + "Data");
        }
        private string GetDataObjectRowName(Level level)
        {
            return GetDataObjectName(level)+"Row";
        }
    }
}
