#!/usr/bin/env python3
"""Stands in for the serial-port label printer (EPL2-style, "Zeka" models with scale forms) that
LabelPrinterCommunication talks to. It sits on one end of a socat pty pair (see start.sh) and
answers the commands the program sends (CR LF, command, LF). Its store of forms, fonts, graphics
and scale forms lives in memory; a reset (M or N) clears it. Each print is appended to a log file
as one tab-separated line: print, form=, media=, sets=, copies=, then prompt=value per variable."""
import argparse, os, re, select, sys, tty

ap = argparse.ArgumentParser()
ap.add_argument('--port', required=True, help='pty end the stand-in uses')
ap.add_argument('--model', default='Zeka', help='model name (scale forms if it starts with Zeka)')
ap.add_argument('--version', default='V1.00')
ap.add_argument('--log', default='prints.log', help='file each print is appended to')
ap.add_argument('--memory', type=int, default=524288, help='total store bytes')
ap.add_argument('-v', '--verbose', action='store_true', help='echo commands to stderr')
opt = ap.parse_args()
if len(opt.model.split()) != 1 or len(opt.version.split()) != 1:
    sys.exit('model and version must be one word each')
scales_on = opt.model.lower().startswith('zeka')

fd = os.open(opt.port, os.O_RDWR | os.O_NOCTTY)
tty.setraw(fd)
buf = bytearray()
BLOCK_WAIT = 5.0  # seconds of silence after which a half-sent block is dropped


def fill(timeout=None):
    if not select.select([fd], [], [], timeout)[0]:
        return False
    data = os.read(fd, 4096)
    if not data:
        sys.exit(0)
    buf.extend(data)
    return True


def take(n):
    while len(buf) < n:
        if not fill(BLOCK_WAIT):
            return None
    data = bytes(buf[:n])
    del buf[:n]
    return data


def until(marker):
    """Bytes before marker (marker consumed), or None when the sender went silent."""
    while buf.find(marker) < 0:
        if not fill(BLOCK_WAIT):
            return None
    i = buf.find(marker)
    data = bytes(buf[:i])
    del buf[:i + len(marker)]
    return data


def command():
    """Next command line; ES"n" ends at its closing quote since the font block follows at once."""
    while True:
        while buf[:1] in (b'\r', b'\n'):
            del buf[:1]
        m = re.match(rb'ES"[^"\r\n]*"', bytes(buf))
        if m:
            del buf[:m.end()]
            return m.group().decode('latin-1')
        ends = [i for i in (buf.find(b'\r'), buf.find(b'\n')) if i >= 0]
        if ends:
            line = bytes(buf[:min(ends)])
            del buf[:min(ends) + 1]
            return line.decode('latin-1')
        fill()


def value_line():
    line = until(b'\n')
    return None if line is None else line.rstrip(b'\r').decode('latin-1')


def send(data):
    os.write(fd, data if isinstance(data, bytes) else data.encode('latin-1'))


def font_block():
    head = take(3)
    if head is None:
        return None
    block = bytearray(head)
    for _ in range(head[0]):
        ch = take(3)
        body = ch and take(head[2] * ch[2])
        if body is None:
            return None
        block += ch + body
    return bytes(block)


def prompts(form):
    """Prompts of the V and C variables of a stored form, in their order."""
    out = []
    for line in form.split(b'\n'):
        line = line.strip()
        if line[:1] in (b'V', b'C') and line.count(b'"') >= 2:
            out.append(line[line.index(b'"') + 1:line.rindex(b'"')].decode('latin-1'))
    return out


store = {'F': {}, 'E': {}, 'G': {}, 'S': {}}  # forms, fonts (E), graphics, scale forms
state = {'media': 'label', 'form': None, 'values': []}
NAME = re.compile(r'^([A-Z]{2})"([^"]*)"(?:,(\d+))?$')


def reset():
    for kind in store.values():
        kind.clear()
    state.update(media='label', form=None, values=[])


while True:
    cmd = command()
    if opt.verbose:
        print('<', repr(cmd), file=sys.stderr, flush=True)
    m = NAME.match(cmd)
    op, name = (m.group(1), m.group(2)) if m else (cmd, None)
    kind = op[0] if op[0] in 'FEGS' else None
    if op in ('US', 'SI', 'SK') and not scales_on:
        continue  # a model without scale forms does not know these commands
    if op == 'TI':
        send('%s %s\r\n' % (opt.model, opt.version))
    elif op in ('UF', 'UE', 'UG', 'US'):
        names = list(store[op[1]])
        send(''.join('%s\r\n' % n for n in [len(names)] + names))
    elif op == 'UM':
        used = [sum(map(len, store[k].values())) for k in 'FGES']
        send('%d,%d,%d,%d\r\n' % (used[0], used[1], used[2], opt.memory - sum(used)))
    elif op == 'FS' and m:
        block = until(b'\nFE\n')
        if block is not None:
            store['F'][name] = block
    elif op == 'ES':
        block = font_block()
        if block is not None:
            store['E'][name] = block
    elif op == 'GM' and m and m.group(3):
        block = take(int(m.group(3)))
        if block is not None:
            store['G'][name] = block
    elif op == 'SS' and m:
        buf[0:0] = b'\n'  # the LF that ended the SS line, so SE is found on a line start
        block = until(b'\nSE\n')
        if block is not None and scales_on:
            store['S'][name] = block[1:] + b'\n' if block else block
    elif op in ('FI', 'SI') and name in store[kind]:
        send(store[kind][name])
    elif op in ('EI', 'GI') and name in store[kind]:
        data = store[kind][name]
        send(bytes([len(data) >> 8 & 255, len(data) & 255]) + data)
    elif op in ('FK', 'EK', 'GK', 'SK'):
        if name == '*':
            store[kind].clear()
        store[kind].pop(name, None)
    elif re.match(r'^s\d+,\d+,\d+,[PL]$', op):
        state['media'] = 'paper' if op.endswith('P') else 'label'
    elif op == 'FR':
        state.update(form=name, values=[])
    elif op == '?':
        state['values'] = []
        for prompt in prompts(store['F'].get(state['form'], b'')):
            send(prompt + '\r\n')
            value = value_line()
            if value is None:
                break
            state['values'].append('%s=%s' % (prompt, value))
    elif op == 'PI':
        send('0,0,0\r\n')
    elif re.match(r'^P\d+(,\d+)?$', op):
        counts = (op[1:].split(',') + ['1'])[:2]
        if state['form'] in store['F']:
            rec = ['print', 'form=' + state['form'], 'media=' + state['media'],
                   'sets=' + counts[0], 'copies=' + counts[1]] + state['values']
        else:
            rec = ['error', 'no form "%s" to print' % state['form']]
        with open(opt.log, 'a') as log:
            log.write('\t'.join(rec) + '\n')
    elif op in ('M', 'N'):
        reset()
