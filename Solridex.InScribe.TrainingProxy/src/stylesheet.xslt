<?xml version="1.0" encoding="utf-8"?>
<!-- Renders a CDA document as the HTML body of a training preview: each section's title as a
     heading, then its narrative text. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:cda="urn:hl7-org:v3" exclude-result-prefixes="cda">
  <xsl:output method="html" omit-xml-declaration="yes" indent="no"/>

  <xsl:template match="/">
    <div>
      <xsl:apply-templates select="//cda:section"/>
    </div>
  </xsl:template>

  <xsl:template match="cda:section">
    <xsl:if test="cda:title">
      <h3><xsl:value-of select="cda:title"/></h3>
    </xsl:if>
    <xsl:apply-templates select="cda:text"/>
  </xsl:template>

  <xsl:template match="cda:text">
    <div><xsl:apply-templates/></div>
  </xsl:template>

  <xsl:template match="cda:paragraph">
    <p><xsl:apply-templates/></p>
  </xsl:template>

  <xsl:template match="cda:list">
    <ul><xsl:apply-templates select="cda:item"/></ul>
  </xsl:template>

  <xsl:template match="cda:item">
    <li><xsl:apply-templates/></li>
  </xsl:template>

  <xsl:template match="cda:br">
    <br/>
  </xsl:template>

  <xsl:template match="cda:content">
    <xsl:apply-templates/>
  </xsl:template>
</xsl:stylesheet>
