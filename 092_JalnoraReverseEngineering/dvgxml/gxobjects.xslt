<?xml version="1.0" encoding="utf-8"?>
<!-- Report of one object the analysis built: its warnings, attributes, indexes and levels. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8"/>
  <xsl:template match="/*">
    <html>
      <head><title><xsl:value-of select="Name"/></title></head>
      <body>
        <h2><xsl:value-of select="substring-after(name(), 'GX')"/>: <xsl:value-of select="Name"/></h2>
        <xsl:if test="ExternalName">
          <p>External name: <xsl:value-of select="ExternalName"/>
            <xsl:if test="string(ExternalSchema)"> (schema <xsl:value-of select="ExternalSchema"/>)</xsl:if></p>
        </xsl:if>
        <xsl:if test="string(AssociatedTableName)">
          <p>Table: <xsl:value-of select="AssociatedTableName"/></p>
        </xsl:if>
        <xsl:if test="Warnings/Warning">
          <h3>Warnings</h3>
          <ul>
            <xsl:for-each select="Warnings/Warning">
              <li><xsl:value-of select="Message"/></li>
            </xsl:for-each>
          </ul>
        </xsl:if>
        <xsl:if test="Attributes/GXAttribute">
          <h3>Attributes</h3>
          <xsl:apply-templates select="Attributes"/>
        </xsl:if>
        <xsl:if test="Attributes/GXSubTypeAttribute">
          <h3>Subtypes</h3>
          <table border="1">
            <tr><th>Subtype</th><th>Supertype</th></tr>
            <xsl:for-each select="Attributes/GXSubTypeAttribute">
              <tr><td><xsl:value-of select="Name"/></td><td><xsl:value-of select="SuperType"/></td></tr>
            </xsl:for-each>
          </table>
        </xsl:if>
        <xsl:if test="Indexes/GXIndex">
          <h3>Indexes</h3>
          <table border="1">
            <tr><th>Name</th><th>Type</th><th>Attributes</th></tr>
            <xsl:for-each select="Indexes/GXIndex">
              <tr>
                <td><xsl:value-of select="Name"/></td>
                <td><xsl:value-of select="UniqueDuplicate"/></td>
                <td><xsl:for-each select="Attributes/*">
                  <xsl:value-of select="attributeName"/> (<xsl:value-of select="order"/>)<xsl:if test="position() != last()">, </xsl:if>
                </xsl:for-each></td>
              </tr>
            </xsl:for-each>
          </table>
        </xsl:if>
        <xsl:if test="Levels/GXTransactionLevel">
          <h3>Structure</h3>
          <xsl:apply-templates select="Levels/GXTransactionLevel"/>
        </xsl:if>
      </body>
    </html>
  </xsl:template>

  <xsl:template match="GXTransactionLevel">
    <h4>Level <xsl:value-of select="BaseTable/Name"/></h4>
    <xsl:apply-templates select="Attributes"/>
    <xsl:apply-templates select="Levels/GXTransactionLevel"/>
  </xsl:template>

  <xsl:template match="Attributes">
    <table border="1">
      <tr><th>Name</th><th>Column</th><th>Type</th><th>Key</th><th>Nulls</th><th>Description</th></tr>
      <xsl:for-each select="GXAttribute">
        <tr>
          <td><xsl:value-of select="Name"/></td>
          <td><xsl:value-of select="ExternalName"/></td>
          <td><xsl:value-of select="DataType/Type"/>(<xsl:value-of select="DataType/Length"/><xsl:if test="DataType/Decimals != '0'">,<xsl:value-of select="DataType/Decimals"/></xsl:if>)</td>
          <td><xsl:if test="IsPrimaryKey = 'true'">PK </xsl:if><xsl:if test="IsForeignKey = 'true'">FK</xsl:if></td>
          <td><xsl:value-of select="AllowNulls"/></td>
          <td><xsl:value-of select="Description"/></td>
        </tr>
      </xsl:for-each>
    </table>
  </xsl:template>
</xsl:stylesheet>
