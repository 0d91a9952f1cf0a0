#!/usr/bin/env python3
"""Makes the dictionary package data/shuowen.qhp from the files in data/shuowen/.

A dictionary package is a zip file (.qhp) read by ArchiveReader and ProjectDefinition:
  shuowen.qhc   the definition (columns, row templates, filters, preview files, extraction rules)
  entries.xml   the entries that the definition's <InfoType url="..."> names
  icon.png      the icon that the definition's icon attribute names
  *.html        preview files (InclusionDB/include); an include with exclude and file_rules is a filter
Entry names are stored as UTF-8 (zip flag 0x800).
"""
import os, zipfile

HERE = os.path.dirname(os.path.abspath(__file__))
SOURCE = os.path.join(HERE, 'shuowen')
with zipfile.ZipFile(os.path.join(HERE, 'shuowen.qhp'), 'w', zipfile.ZIP_DEFLATED) as z:
    for name in sorted(os.listdir(SOURCE)):
        with open(os.path.join(SOURCE, name), 'rb') as f:
            z.writestr(zipfile.ZipInfo(name, (2024, 1, 1, 0, 0, 0)), f.read(), zipfile.ZIP_DEFLATED)
