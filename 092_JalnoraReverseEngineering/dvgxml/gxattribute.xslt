<?xml version="1.0" encoding="utf-8"?>
<!-- Report of one attribute: its type and the objects that hold it. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8"/>
  <xsl:template match="/AttCrossReference">
    <html>
      <head><title><xsl:value-of select="AttInfo/Name"/></title></head>
      <body>
        <h2>Attribute: <xsl:value-of select="AttInfo/Name"/></h2>
        <p>Type: <xsl:value-of select="AttInfo/Type"/>(<xsl:value-of select="AttInfo/Length"/>,<xsl:value-of select="AttInfo/Decimals"/>)
          - allows nulls: <xsl:value-of select="AttInfo/AllowNulls"/></p>
        <xsl:for-each select="ObjectsWithAtt/*[*]">
          <h3><xsl:value-of select="name()"/></h3>
          <ul>
            <xsl:for-each select="*">
              <li><xsl:value-of select="Name"/></li>
            </xsl:for-each>
          </ul>
        </xsl:for-each>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
