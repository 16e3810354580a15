using System.IO;
using System.Text;
using Jalnora.TemplateEngine;
namespace Vallevan.ActionLogger
{
    /// <summary>
    /// Helper methods for applying templates.
    /// </summary>
    public class TemplateUtil
    {
        /// <summary>
        /// Compiles a template and renders it to a file.
        /// </summary>
        /// <param name="templateName">Path of the template.</param>
        /// <param name="outputName">Path of the generated file.</param>
        /// <param name="properties">Pairs of property name and value to set on the template.</param>
        public static void ApplyTemplate(string templateName, string outputName, params object[] properties)
        {
            // A null compiler means compilation failed and the errors were already shown, so
            // nothing is written and no output file is created.
            TemplateCompiler compiler = GetCompiler(templateName);
            if (compiler == null)
                return;
            Template template = compiler.CreateInstance();
            // Each element must itself be an object array whose first item is the property name
            // string and whose second is the value; any other shape fails the cast.
            foreach (object[] prop in properties)
                template.SetProperty((string)prop[0], prop[1]);

            // The output file is overwritten, not appended to, and written as UTF-8.
            using (TextWriter writer = new StreamWriter(outputName, false, Encoding.UTF8))
                template.Render(writer);
        }

        private static TemplateCompiler GetCompiler(string templatePath)
        {
            TemplateCompiler compiler = new TemplateCompiler(templatePath, false);
            compiler.Compile();
            
            if (compiler.Errors.Count == 0)
                return compiler;
            else
            {
                System.Windows.Forms.MessageBox.Show("Error compiling Template: " + templatePath);
                string errorList = "";
                // At most the first ten compiler errors are listed, so a template with many errors
                // shows a truncated list.
                for (int i = 0; i < compiler.Errors.Count && i < 10; i++)
                    errorList += compiler.Errors[i].ToString() + "\n";
                System.Windows.Forms.MessageBox.Show(errorList);
            }

            return null;
        }

    }
}
