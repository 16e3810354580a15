/*
 * Renders a template file with a property dictionary into a TextWriter or an output file. Generate
 * calls Compile, which runs a TemplateCompiler and copies its errors into a string list. It then
 * creates a template instance, sets every property and renders. The errors list goes back to the
 * caller and is not checked before rendering.
 */
using System.IO;
using System.Text;
using System.Collections.Generic;
using Jalnora.TemplateEngine;

namespace Jalnora.Common.Helpers.Templates
{
    public class Generator
    {
        public static void GenerateFile(string templateFile, string outputFile, Dictionary<string, object> properties, out List<string> errors)
        {
            // The output file is created or truncated before generation and is kept even when
            // Generate returns false. Encoding.Default is the system default encoding, not
            // necessarily UTF-8.
            using (StreamWriter writer = new StreamWriter(outputFile, false, Encoding.Default))
            {
                Generate(writer, templateFile, properties, out errors);
            }
        }

        public static bool Generate(TextWriter writer, string templateFile, Dictionary<string, object> properties, out List<string> errors)
        {
            TemplateCompiler templateCompiler = Compile(templateFile, out errors);
            if (templateCompiler != null)
            {
                TemplateEngine.Template headerTemplate = GetTemplate(templateCompiler);
                // Without an instance nothing is rendered and the method returns false.
                if (headerTemplate != null)
                {
                    SetProperties(properties, headerTemplate);

                    headerTemplate.Render(writer);
                    return true;
                }
            }

            return false;
        }

        private static void SetProperties(Dictionary<string, object> properties, TemplateEngine.Template headerTemplate)
        {
            // Properties are set in dictionary enumeration order; a null dictionary throws here.
            foreach (KeyValuePair<string, object> prop in properties)
            {
                headerTemplate.SetProperty(prop.Key, prop.Value);
            }
        }

        private static TemplateEngine.Template GetTemplate(TemplateCompiler templateCompiler)
        {
            TemplateEngine.Template headerTemplate = templateCompiler.CreateInstance();
            return headerTemplate;
        }

        public static TemplateCompiler Compile(string templateFile, out List<string> errors)
        {
            TemplateCompiler tc = new TemplateCompiler(templateFile, false);

            tc.GenerateLineCompilerDirective = false;
            tc.GenerateInMemory = true;

            tc.Compile();

            errors = new List<string>();
            // Each compiler error is reduced to its ToString text. The list is new on every call
            // and empty when there are no errors.
            foreach (object o in tc.Errors)
            {
                errors.Add(o.ToString());
            }

            return tc;
        }
    }
}
