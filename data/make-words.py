#!/usr/bin/env python3
"""Makes data/words.txt, the word list of the main window's word lookup (CjkIndexBuilder).

Source: the dictionary of Debian's python3-jieba (/usr/lib/python3/dist-packages/jieba/dict.txt,
"word frequency tag" per line; `apt-get install python3-jieba`). Kept: the 3000 most frequent words
of 2 to 4 characters, all in CJK Unified Ideographs. Output: one "word frequency" a line, '#' comments.
"""
import os

SOURCE = '/usr/lib/python3/dist-packages/jieba/dict.txt'
COUNT = 3000
words = []
with open(SOURCE, encoding='utf-8') as f:
    for line in f:
        word, freq = line.split()[:2]
        if 2 <= len(word) <= 4 and all('\u4e00' <= c <= '\u9fff' for c in word):
            words.append((-int(freq), word))
words.sort()
with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), 'words.txt'), 'w', encoding='utf-8') as out:
    out.write('# 词语查找的词表：词 词频（由 make-words.py 从 jieba 的词典选出）\n')
    for freq, word in words[:COUNT]:
        out.write('%s %d\n' % (word, -freq))
