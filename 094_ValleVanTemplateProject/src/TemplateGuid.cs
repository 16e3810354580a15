/*
 * Exposes one project GUID as a public, writable static field.
 */
using System;

namespace ValleVan.TemplateProject
{
    public class TemplateGuid
    {
        public static Guid ProjectGuid = new Guid("{D0605265-0526-4d8b-88E3-DB04081DD8E3}");
    }
}
