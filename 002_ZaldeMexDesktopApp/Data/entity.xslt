<?xml version="1.0" encoding="utf-8"?>
<!-- One element named after the sync entity per row of the fetched table (DataTable.WriteXml), under ecAbstract -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="no"/>
  <xsl:param name="entity"/>
  <xsl:template match="/*">
    <ecAbstract>
      <xsl:for-each select="*">
        <xsl:element name="{$entity}">
          <xsl:copy-of select="*"/>
        </xsl:element>
      </xsl:for-each>
    </ecAbstract>
  </xsl:template>
</xsl:stylesheet>
