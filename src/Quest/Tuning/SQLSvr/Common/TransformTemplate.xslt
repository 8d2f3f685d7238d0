<?xml version="1.0" encoding="utf-8"?>
<!-- Turns a page's XML into HTML: the document element's name, then a row for each child
     element with its name and its text. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="yes" />
  <xsl:template match="/*">
    <html>
      <body>
        <h2><xsl:value-of select="name()" /></h2>
        <table border="1">
          <xsl:for-each select="*">
            <tr>
              <td><xsl:value-of select="name()" /></td>
              <td><xsl:value-of select="." /></td>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
